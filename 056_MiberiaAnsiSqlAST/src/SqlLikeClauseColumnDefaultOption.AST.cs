/*
 * Represents a LIKE-clause option node made of an including-or-excluding keyword, held by the base
 * class, followed by a Defaults keyword. Validated constructors reject null members and then reach
 * protected constructors that hand the keyword to the base and store Defaults; error-node
 * constructors set neither. GetSlot exposes Keyword and then Defaults, and the nested Serializer
 * writes and reads them in that order. The Builder edits only the leading keyword, and BuildImpl
 * either copies an origin node with that keyword or emits a new node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
public class SqlLikeClauseColumnDefaultOption : SqlTableLikeClauseOption
{
    /// <summary>
    /// Second child, after the base's Keyword; Copy reuses it unchanged.
    /// </summary>
    public readonly SqlKeyword Defaults;
    public const string NodeName = "LikeClauseColumnDefaultOption";

    /// <summary>
    /// Created on the first read of Factory and kept for later reads.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key to tag serialized nodes of this type.
    /// </summary>
    private const long uniqueKey = 639276723485407375L;

    /// <summary>
    /// MemberValidation runs in the chained call, before the base constructor, and either returns
    /// true or throws, so keyword reaches the unvalidated overload unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlLikeClauseColumnDefaultOption( SqlIncludingOrExcludingKeyword keyword, SqlKeyword defaults )
        : this( MemberValidation( keyword, defaults ) ? keyword : null, defaults, 0 )
    {
    }

    /// <summary>
    /// Checks Keyword before Defaults, so when both are null the exception names Keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation( SqlIncludingOrExcludingKeyword keyword, SqlKeyword defaults )
    {
        string argument =
            keyword == null ? "Keyword" :
            defaults == null ? "Defaults" :
            ( string ) null;
        if( argument != null )
            throw new ArgumentNullException( argument, "SqlLikeClauseColumnDefaultOption must not contain null members." );
        return true;
    }

    /// <summary>
    /// Assigns without checks. The int parameter only distinguishes this overload from the
    /// validated one, and the Serializer calls it to rebuild nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlLikeClauseColumnDefaultOption( SqlIncludingOrExcludingKeyword keyword, SqlKeyword defaults,
        int __filler )
        : base( keyword, 0 )
    {
        Defaults = defaults;
    }

    /// <summary>
    /// Validates as the constructor without a location does, then passes the location to the base
    /// together with the keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlLikeClauseColumnDefaultOption( SqlIncludingOrExcludingKeyword keyword, SqlKeyword defaults, ref LocationInfo locationInfo )
        : this( ref locationInfo, MemberValidation( keyword, defaults ) ? keyword : null, defaults )
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlLikeClauseColumnDefaultOption( ref LocationInfo locationInfo, SqlIncludingOrExcludingKeyword keyword, SqlKeyword defaults )
        : base( ref locationInfo, keyword )
    {
        Defaults = defaults;
    }

    /// <summary>
    /// Defaults stays null here, and the caller chooses the error flag given to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlLikeClauseColumnDefaultOption( ref LocationInfo locationInfo, bool isError )
        : base( ref locationInfo, isError )
    {
    }

    /// <summary>
    /// Error node from raw text, created by NodeFactory; Defaults stays null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlLikeClauseColumnDefaultOption( Sequence<PlainAtom> text )
        : base( text )
    {
    }

    /// <summary>
    /// Error node at a location, flagged to the base as an error; Defaults stays null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlLikeClauseColumnDefaultOption( ref LocationInfo locationInfo )
        : base( ref locationInfo, true )
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlLikeClauseColumnDefaultOption( PlainAtom node )
        : base( node )
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return SqlConstants.LikeClauseColumnDefaultOption;
        }
    }

    /// <summary>
    /// Index 0 is the base's Keyword and index 1 is Defaults; any other index throws, which matches
    /// a SlotCount of 2.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot )
    {
        if( index == 0 )
            return slot.Fill( Keyword );
        if( index == 1 )
            return slot.Fill( Defaults );
        throw new ArgumentException( "Index out of bounds" );
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 2;
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SqlLikeClauseColumnDefaultOption, Builder> Factory
    {
        get
        {
            return factory ?? ( factory = new NodeFactory() );
        }
    }

    /// <summary>
    /// Routes the base class's keyword-replacing copy to the typed Copy below.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SqlTableLikeClauseOption CopyTableLikeClauseOption( SqlIncludingOrExcludingKeyword keyword, ICopyTrackerTokenSource trackerTokenSource )
    {
        return Copy( keyword, trackerTokenSource );
    }

    /// <summary>
    /// Only the keyword can be replaced: a null argument keeps the current one, and Defaults is
    /// always reused. TrackCopy links the result to this node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlLikeClauseColumnDefaultOption Copy( SqlIncludingOrExcludingKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null )
    {
        SqlLikeClauseColumnDefaultOption result = SqlEmit.Instance.CreateLikeClauseColumnDefaultOption( keyword ?? Keyword, Defaults );
        this.TrackCopy( result, trackerTokenSource );
        return result;
    }

    /// <summary>
    /// Builds a new node from both children after the context has applied its replacements.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override global::Zenletia.Common.AST.Compound Replace( ReplacerContext ctx )
    {
        return SqlEmit.Instance.CreateLikeClauseColumnDefaultOption( ctx.Apply( Keyword ), ctx.Apply( Defaults ) );
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private sealed class NodeFactory
        : Factory<SqlLikeClauseColumnDefaultOption, Builder>
    {
        protected override SqlLikeClauseColumnDefaultOption CreateErrorNode( ref LocationInfo location )
        {
            return new SqlLikeClauseColumnDefaultOption( ref location );
        }

        protected override SqlLikeClauseColumnDefaultOption CreateErrorNode( Sequence<PlainAtom> text )
        {
            return new SqlLikeClauseColumnDefaultOption( text );
        }

        public override SqlLikeClauseColumnDefaultOption.Builder CreateBuilder( SqlLikeClauseColumnDefaultOption node )
        {
            return new SqlLikeClauseColumnDefaultOption.Builder( node );
        }
    }

    /// <summary>
    /// Exported as an ISerializerDelegate; WriteChildren and CreateObject share the order Keyword,
    /// Defaults.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.Export( typeof ( ISerializerDelegate ) )]
    internal sealed class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SqlLikeClauseColumnDefaultOption>
    {
        public override long Key
        {
            get
            {
                return SqlLikeClauseColumnDefaultOption.uniqueKey;
            }
        }

        protected override void WriteChildren( SqlLikeClauseColumnDefaultOption node, SerializerContext ctx )
        {
            ctx.Write( node.Keyword );
            ctx.Write( node.Defaults );
        }

        protected override SqlLikeClauseColumnDefaultOption CreateObject( SerializerContext ctx )
        {
            // Arguments are evaluated left to right, so Keyword is read before Defaults; the 0
            // selects the unvalidated constructor.
            return new SqlLikeClauseColumnDefaultOption( ( SqlIncludingOrExcludingKeyword ) ctx.Read(), ( SqlKeyword ) ctx.Read(), 0 );
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder
        : CompoundBuilder<SqlLikeClauseColumnDefaultOption>
    {
        /// <summary>
        /// Starting from a node copies its keyword; the builder never holds Defaults, which comes
        /// from the origin when copying.
        /// </summary>
        public Builder( SqlLikeClauseColumnDefaultOption origin = null )
            : base( origin )
        {
            if( origin != null )
            {
                keyword = origin.Keyword;
            }
        }

        public override int TypeId
        {
            get
            {
                return SqlConstants.LikeClauseColumnDefaultOption;
            }
        }

        private SqlIncludingOrExcludingKeyword keyword;
        public SqlIncludingOrExcludingKeyword Keyword
        {
            get
            {
                return keyword;
            }
            set
            {
                // Null is rejected only for a builder without an origin. With an origin, null is
                // accepted, and BuildImpl then keeps the origin's keyword, because Copy falls back
                // to it.
                if( Origin == null && value == null )
                    throw new ArgumentNullException( "value", "Keyword value can't be null." );
                keyword = value;
                SetModified();
            }
        }
        protected override SqlLikeClauseColumnDefaultOption BuildImpl()
        {
            // With an origin, Copy reuses the origin's Defaults and takes keyword, or the origin's
            // own keyword when keyword is null.
            if( Origin != null )
                return Origin.Copy( keyword, CopyTrackerToken );
            try
            {
                // Without an origin, a keyword that was never set is still null, and an
                // ArgumentNullException from the emit call is rethrown as the builder's
                // missing-member exception.
                return SqlEmit.Instance.LikeClauseColumnDefaultOption( keyword, Comments );
            }
            catch( ArgumentNullException missingMember )
            {
                throw GetMissingMemberException( missingMember );
            }
        }
    }
}
}
