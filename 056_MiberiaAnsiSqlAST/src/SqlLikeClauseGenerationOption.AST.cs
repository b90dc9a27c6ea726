/*
 * Represents a LIKE-clause option node that pairs an including-or-excluding keyword, stored by the
 * base class, with a Generated keyword. Validated constructors throw on a null member before
 * delegating to protected constructors that give the keyword to the base and assign Generated;
 * error-node constructors assign neither. Slots and serialization both use the order Keyword,
 * Generated. The Builder exposes only the leading keyword, and BuildImpl copies an origin node or,
 * without one, emits a new node from that keyword and the comments.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
public class SqlLikeClauseGenerationOption : SqlTableLikeClauseOption
{
    /// <summary>
    /// Follows the base's Keyword as the second child; Copy carries it over unchanged.
    /// </summary>
    public readonly SqlKeyword Generated;
    public const string NodeName = "LikeClauseGenerationOption";

    /// <summary>
    /// Filled on the first read of Factory, then returned as is.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Serves as Serializer.Key, tagging serialized nodes of this type.
    /// </summary>
    private const long uniqueKey = 639276723485409007L;

    /// <summary>
    /// The validation call sits in the constructor chain, so nulls are caught before the base runs;
    /// since it returns true or throws, the keyword passes through unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlLikeClauseGenerationOption( SqlIncludingOrExcludingKeyword keyword, SqlKeyword generated )
        : this( MemberValidation( keyword, generated ) ? keyword : null, generated, 0 )
    {
    }

    /// <summary>
    /// Keyword is tested first, so a node with both members null is reported as missing Keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation( SqlIncludingOrExcludingKeyword keyword, SqlKeyword generated )
    {
        string argument =
            keyword == null ? "Keyword" :
            generated == null ? "Generated" :
            ( string ) null;
        if( argument != null )
            throw new ArgumentNullException( argument, "SqlLikeClauseGenerationOption must not contain null members." );
        return true;
    }

    /// <summary>
    /// No checks here. The int argument only separates this overload from the validated one and is
    /// what the Serializer uses when reading nodes back.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlLikeClauseGenerationOption( SqlIncludingOrExcludingKeyword keyword, SqlKeyword generated,
        int __filler )
        : base( keyword, 0 )
    {
        Generated = generated;
    }

    /// <summary>
    /// Same checks as the unlocated constructor, then the location and keyword go to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlLikeClauseGenerationOption( SqlIncludingOrExcludingKeyword keyword, SqlKeyword generated, ref LocationInfo locationInfo )
        : this( ref locationInfo, MemberValidation( keyword, generated ) ? keyword : null, generated )
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlLikeClauseGenerationOption( ref LocationInfo locationInfo, SqlIncludingOrExcludingKeyword keyword, SqlKeyword generated )
        : base( ref locationInfo, keyword )
    {
        Generated = generated;
    }

    /// <summary>
    /// Generated is left null, and the given error flag is forwarded to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlLikeClauseGenerationOption( ref LocationInfo locationInfo, bool isError )
        : base( ref locationInfo, isError )
    {
    }

    /// <summary>
    /// NodeFactory builds this error node from raw text; Generated is left null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlLikeClauseGenerationOption( Sequence<PlainAtom> text )
        : base( text )
    {
    }

    /// <summary>
    /// Location-based error node: the base gets isError true and Generated stays null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlLikeClauseGenerationOption( ref LocationInfo locationInfo )
        : base( ref locationInfo, true )
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlLikeClauseGenerationOption( PlainAtom node )
        : base( node )
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return SqlConstants.LikeClauseGenerationOption;
        }
    }

    /// <summary>
    /// Index 0 yields the base's Keyword and index 1 yields Generated; other indexes throw,
    /// consistent with a SlotCount of 2.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot )
    {
        if( index == 0 )
            return slot.Fill( Keyword );
        if( index == 1 )
            return slot.Fill( Generated );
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
    public static Factory<SqlLikeClauseGenerationOption, Builder> Factory
    {
        get
        {
            return factory ?? ( factory = new NodeFactory() );
        }
    }

    /// <summary>
    /// Forwards the base class's keyword-replacing copy to the typed Copy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SqlTableLikeClauseOption CopyTableLikeClauseOption( SqlIncludingOrExcludingKeyword keyword, ICopyTrackerTokenSource trackerTokenSource )
    {
        return Copy( keyword, trackerTokenSource );
    }

    /// <summary>
    /// A null keyword keeps the current one, and Generated is always taken from this node;
    /// TrackCopy then ties the result to this node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlLikeClauseGenerationOption Copy( SqlIncludingOrExcludingKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null )
    {
        SqlLikeClauseGenerationOption result = SqlEmit.Instance.CreateLikeClauseGenerationOption( keyword ?? Keyword, Generated );
        this.TrackCopy( result, trackerTokenSource );
        return result;
    }

    /// <summary>
    /// Creates a new node from both children once the context has applied its replacements.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override global::Zenletia.Common.AST.Compound Replace( ReplacerContext ctx )
    {
        return SqlEmit.Instance.CreateLikeClauseGenerationOption( ctx.Apply( Keyword ), ctx.Apply( Generated ) );
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private sealed class NodeFactory
        : Factory<SqlLikeClauseGenerationOption, Builder>
    {
        protected override SqlLikeClauseGenerationOption CreateErrorNode( ref LocationInfo location )
        {
            return new SqlLikeClauseGenerationOption( ref location );
        }

        protected override SqlLikeClauseGenerationOption CreateErrorNode( Sequence<PlainAtom> text )
        {
            return new SqlLikeClauseGenerationOption( text );
        }

        public override SqlLikeClauseGenerationOption.Builder CreateBuilder( SqlLikeClauseGenerationOption node )
        {
            return new SqlLikeClauseGenerationOption.Builder( node );
        }
    }

    /// <summary>
    /// Exported as an ISerializerDelegate; children are written and read as Keyword, then
    /// Generated.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.Export( typeof ( ISerializerDelegate ) )]
    internal sealed class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SqlLikeClauseGenerationOption>
    {
        public override long Key
        {
            get
            {
                return SqlLikeClauseGenerationOption.uniqueKey;
            }
        }

        protected override void WriteChildren( SqlLikeClauseGenerationOption node, SerializerContext ctx )
        {
            ctx.Write( node.Keyword );
            ctx.Write( node.Generated );
        }

        /// <summary>
        /// Left-to-right argument evaluation reads Keyword before Generated, matching
        /// WriteChildren; 0 picks the unvalidated constructor.
        /// </summary>
        protected override SqlLikeClauseGenerationOption CreateObject( SerializerContext ctx )
        {
            return new SqlLikeClauseGenerationOption( ( SqlIncludingOrExcludingKeyword ) ctx.Read(), ( SqlKeyword ) ctx.Read(), 0 );
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder
        : CompoundBuilder<SqlLikeClauseGenerationOption>
    {
        /// <summary>
        /// Only the origin's keyword is taken over; Generated always comes from the origin during
        /// Copy.
        /// </summary>
        public Builder( SqlLikeClauseGenerationOption origin = null )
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
                return SqlConstants.LikeClauseGenerationOption;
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
                // A null keyword is refused only when there is no origin; with an origin, null
                // means Copy will fall back to the origin's keyword.
                if( Origin == null && value == null )
                    throw new ArgumentNullException( "value", "Keyword value can't be null." );
                keyword = value;
                SetModified();
            }
        }
        protected override SqlLikeClauseGenerationOption BuildImpl()
        {
            // Copying from the origin keeps its Generated child, and keeps its keyword too when
            // none was set.
            if( Origin != null )
                return Origin.Copy( keyword, CopyTrackerToken );
            try
            {
                // Without an origin, an unset keyword is still null here, and an
                // ArgumentNullException from the emit call is converted into the builder's
                // missing-member exception.
                return SqlEmit.Instance.LikeClauseGenerationOption( keyword, Comments );
            }
            catch( ArgumentNullException missingMember )
            {
                throw GetMissingMemberException( missingMember );
            }
        }
    }
}
}
