/*
 * Represents an INCLUDE clause node that holds a keyword, an opening and a closing punctuator, and
 * a comma-separated list of column names, together with the construction, traversal, copying,
 * serialization and builder plumbing for it. Validated constructors check every member for null
 * and then delegate to protected constructors that only assign fields. Error-node constructors
 * leave all four members unset. GetSlot and SlotCount expose the members in source order, and the
 * nested Serializer writes and reads them in that same order. The Builder can replace only the
 * column list, either directly or through a lazily created sequence builder; BuildImpl either
 * copies an origin node or emits a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
public class SqlIncludeColumns : SqlCompound
{
    public readonly SqlKeyword Include;
    public readonly SqlPunctuator Lpar;
    /// <summary>
    /// Slot 2 in GetSlot hands the slot to this sequence's own Fill rather than to slot.Fill, so
    /// the sequence decides how its elements and commas fill the slot.
    /// </summary>
    public readonly Sequence<SqlColumnNameElement, SqlComma> ColumnList;
    public readonly SqlPunctuator Rpar;
    public const string NodeName = "IncludeColumns";

    /// <summary>
    /// Projects lazily: each column's full name is read only when the result is enumerated, and the
    /// names come out in ColumnList order.
    /// </summary>
    public IEnumerable<string> GetColumnNames()
    {
        return ColumnList.Select(column => column.ColumnName.GetName(NameFormat.Fullname));
    }

    /// <summary>
    /// Created on the first read of Factory and reused for every later read.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key to tag serialized nodes of this type.
    /// </summary>
    private const long uniqueKey = 639276723485405339L;

    /// <summary>
    /// MemberValidation runs inside the chained call, so a null member raises ArgumentNullException
    /// before the base constructor runs; because it either returns true or throws, include always
    /// reaches the target constructor unchanged, and the trailing 0 selects the unvalidated
    /// overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlIncludeColumns( SqlKeyword include, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, SqlPunctuator rpar )
        : this( MemberValidation( include, lpar, columnList, rpar ) ? include : null, lpar, columnList, rpar, 0 )
    {
    }

    /// <summary>
    /// Reports only the first null member, checked in the order Include, Lpar, ColumnList, Rpar;
    /// for example, if Lpar and Rpar are both null, the exception names Lpar.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation( SqlKeyword include, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, SqlPunctuator rpar )
    {
        string argument =
            include == null ? "Include" :
            lpar == null ? "Lpar" :
            columnList == null ? "ColumnList" :
            rpar == null ? "Rpar" :
            ( string ) null;
        if( argument != null )
            throw new ArgumentNullException( argument, "SqlIncludeColumns must not contain null members." );
        return true;
    }

    /// <summary>
    /// Assigns members without checks. The unused int parameter only tells this overload apart from
    /// the validated one with the same member types, which lets the Serializer rebuild nodes
    /// without validating them again.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlIncludeColumns( SqlKeyword include, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, SqlPunctuator rpar,
        int __filler )
        : base( 0 )
    {
        Include = include;
        Lpar = lpar;
        ColumnList = columnList;
        Rpar = rpar;
    }

    /// <summary>
    /// Same null checks as the constructor without a location, then the location is passed on to
    /// the base with the error flag false.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlIncludeColumns( SqlKeyword include, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, SqlPunctuator rpar,
        ref LocationInfo locationInfo )
        : this( ref locationInfo, MemberValidation( include, lpar, columnList, rpar ) ? include : null, lpar, columnList, rpar )
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlIncludeColumns( ref LocationInfo locationInfo, SqlKeyword include, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> columnList,
        SqlPunctuator rpar )
        : base( ref locationInfo, false )
    {
        Include = include;
        Lpar = lpar;
        ColumnList = columnList;
        Rpar = rpar;
    }

    /// <summary>
    /// Passes the caller's error flag to the base and assigns no members, so all four fields stay
    /// null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlIncludeColumns( ref LocationInfo locationInfo, bool isError )
        : base( ref locationInfo, isError )
    {
    }

    /// <summary>
    /// Error node built from raw text atoms, created by NodeFactory; all four members stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlIncludeColumns( Sequence<PlainAtom> text )
        : base( text )
    {
    }

    /// <summary>
    /// Error node at a source location: the base receives isError true and the members stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlIncludeColumns( ref LocationInfo locationInfo )
        : base( ref locationInfo, true )
    {
    }

    /// <summary>
    /// Wraps a single atom through the base; none of the four members is set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlIncludeColumns( PlainAtom node )
        : base( node )
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return SqlConstants.IncludeColumns;
        }
    }

    /// <summary>
    /// Slots follow source order, 0 to 3; any other index throws ArgumentException, so SlotCount
    /// must stay equal to the number of cases here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot )
    {
        switch( index )
        {
        case 0: return slot.Fill( Include );
        case 1: return slot.Fill( Lpar );
        case 2: return ColumnList.Fill( ref slot );
        case 3: return slot.Fill( Rpar );
        default: throw new ArgumentException( "Index out of bounds" );
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 4;
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SqlIncludeColumns, Builder> Factory
    {
        get
        {
            return factory ?? ( factory = new NodeFactory() );
        }
    }

    /// <summary>
    /// Only the column list can be replaced: a null argument keeps the current list, and Include,
    /// Lpar and Rpar are reused from this node. TrackCopy then links the new node to this one,
    /// using the optional token source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlIncludeColumns Copy( Sequence<SqlColumnNameElement, SqlComma> columnList = null, ICopyTrackerTokenSource trackerTokenSource = null )
    {
        SqlIncludeColumns result = SqlEmit.Instance.CreateIncludeColumns( Include, Lpar, columnList ?? ColumnList, Rpar );
        this.TrackCopy( result, trackerTokenSource );
        return result;
    }

    /// <summary>
    /// Always builds a new node through SqlEmit, from the four members after the context has
    /// applied its replacements to each of them.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override global::Zenletia.Common.AST.Compound Replace( ReplacerContext ctx )
    {
        return SqlEmit.Instance.CreateIncludeColumns( ctx.Apply( Include ), ctx.Apply( Lpar ), ctx.Apply( ColumnList ), ctx.Apply( Rpar ) );
    }

    /// <summary>
    /// Creates error nodes through the error-node constructors and wraps existing nodes in a
    /// Builder.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private sealed class NodeFactory
        : Factory<SqlIncludeColumns, Builder>
    {
        protected override SqlIncludeColumns CreateErrorNode( ref LocationInfo location )
        {
            return new SqlIncludeColumns( ref location );
        }

        protected override SqlIncludeColumns CreateErrorNode( Sequence<PlainAtom> text )
        {
            return new SqlIncludeColumns( text );
        }

        public override SqlIncludeColumns.Builder CreateBuilder( SqlIncludeColumns node )
        {
            return new SqlIncludeColumns.Builder( node );
        }
    }

    /// <summary>
    /// Exported as an ISerializerDelegate; its Key is this class's uniqueKey.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.Export( typeof ( ISerializerDelegate ) )]
    internal sealed class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SqlIncludeColumns>
    {
        public override long Key
        {
            get
            {
                return SqlIncludeColumns.uniqueKey;
            }
        }

        /// <summary>
        /// This write order must match the read order in CreateObject: Include, Lpar, ColumnList,
        /// Rpar.
        /// </summary>
        protected override void WriteChildren( SqlIncludeColumns node, SerializerContext ctx )
        {
            ctx.Write( node.Include );
            ctx.Write( node.Lpar );
            node.ColumnList.Serialize( ctx );
            ctx.Write( node.Rpar );
        }

        /// <summary>
        /// C# evaluates arguments left to right, so the reads happen in the order WriteChildren
        /// wrote them; the trailing 0 picks the unvalidated constructor.
        /// </summary>
        protected override SqlIncludeColumns CreateObject( SerializerContext ctx )
        {
            return new SqlIncludeColumns( ( SqlKeyword ) ctx.Read(), ( SqlPunctuator ) ctx.Read(), global::Zenletia.Common.AST.Sequence<SqlColumnNameElement, SqlComma>.Read( ctx ), ( SqlPunctuator ) ctx.Read(), 0 );
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder
        : CompoundBuilder<SqlIncludeColumns>
    {
        /// <summary>
        /// Starting from an existing node copies only its column list; the other members are not
        /// held here and come from the origin at build time.
        /// </summary>
        public Builder( SqlIncludeColumns origin = null )
            : base( origin )
        {
            if( origin != null )
            {
                columnList = origin.ColumnList;
            }
        }

        public override int TypeId
        {
            get
            {
                return SqlConstants.IncludeColumns;
            }
        }

        /// <summary>
        /// Set from the origin or through the ColumnList setter; at build time it is used only when
        /// columnListBuilder is null.
        /// </summary>
        private global::Zenletia.Common.AST.Sequence<SqlColumnNameElement, SqlComma> columnList;
        private global::Zenletia.Common.AST.SequenceBuilder<SqlColumnNameElement, SqlComma> columnListBuilder;
        public global::Zenletia.Common.AST.SequenceBuilder<SqlColumnNameElement, SqlComma> ColumnListBuilder
        {
            get
            {
                // Created on first access from the current column list, so edits made through it
                // start from that list.
                return columnListBuilder ?? ( columnListBuilder = CreateSequenceBuilder( columnList ) );
            }
        }
        public global::Zenletia.Common.AST.Sequence<SqlColumnNameElement, SqlComma> ColumnList
        {
            get
            {
                return columnList;
            }
            // Assigning a list discards any sequence builder, so edits made through an earlier
            // ColumnListBuilder are dropped and the assigned list wins.
            set
            {
                columnList = value;
                SetModified();
                columnListBuilder = null;
            }
        }
        protected override SqlIncludeColumns BuildImpl()
        {
            // With an origin, Copy keeps the origin's keyword and punctuators. If neither a
            // sequence builder nor a list is set, the null argument makes Copy keep the origin's
            // own list.
            if( Origin != null )
                return Origin.Copy( columnListBuilder?.Build() ?? columnList, CopyTrackerToken );
            try
            {
                // Without an origin, only the column list and the comments are supplied. An
                // ArgumentNullException from the emit call is rethrown as the builder's
                // missing-member exception.
                return SqlEmit.Instance.IncludeColumns( columnListBuilder?.Build() ?? columnList, Comments );
            }
            catch( ArgumentNullException missingMember )
            {
                throw GetMissingMemberException( missingMember );
            }
        }
    }
}
}
