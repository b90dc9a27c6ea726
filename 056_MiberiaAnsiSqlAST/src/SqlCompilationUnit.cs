/*
 * Represents a whole SQL script as an immutable AST node that holds one sequence of top-level
 * statements, and the internal constructors reject a null sequence. New instances come from three
 * routes. Copy and Replace emit them through SqlEmit. The nested Builder collects edits, then
 * either copies its origin or emits a fresh node. The exported Serializer writes the sequence and
 * reads it back. The lazily created NodeFactory hands out Builders, plus error nodes made from a
 * location or from raw text, while GetSlot and SlotCount expose the sequence as the node's single
 * child slot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;


namespace Miberia.AnsiSql.AST;

public class SqlCompilationUnit : SqlCompound, IScriptUnit
{
    /// <summary>
    /// Runs MemberValidation inside the constructor initializer, because no statement can come
    /// before a this(...) call; a null sequence throws ArgumentNullException, and any other
    /// sequence passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlCompilationUnit(Sequence<ISqlTopLevelStatement> statements)
    : this( MemberValidation( statements ) ? statements : null, 0 ) {}

    [ExcludeFromCodeCoverage]
    static bool MemberValidation( Sequence<ISqlTopLevelStatement> statements )
    {
        // When this returns at all it returns true, so the ternary in both callers only ever picks
        // the argument and never the null branch.
        if( statements == null ) throw new ArgumentNullException( "Statements", "SqlCompilationUnit must not contain null members." );
        return true;
    }

    /// <summary>
    /// The unused int parameter only gives this overload a signature distinct from the internal
    /// constructor above; it skips validation, and the Serializer calls it to rebuild nodes from
    /// stored data.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlCompilationUnit( Sequence<ISqlTopLevelStatement> statements, int __filler )
    : base( 0 )
    {
        Statements = statements;
    }

    [ExcludeFromCodeCoverage]
    internal SqlCompilationUnit( Sequence<ISqlTopLevelStatement> statements, ref LocationInfo locationInfo )
    : this( ref locationInfo, MemberValidation( statements ) ? statements : null ) {}

    [ExcludeFromCodeCoverage]
    protected SqlCompilationUnit( ref LocationInfo locationInfo, Sequence<ISqlTopLevelStatement> statements )
    : base( ref locationInfo, false )
    {
        Statements = statements;
    }

    [ExcludeFromCodeCoverage]
    protected SqlCompilationUnit( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError )
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlCompilationUnit( Sequence<PlainAtom> text ) : base( text )
    {
    }

    /// <summary>
    /// Passes true for isError and never assigns Statements, so the readonly field stays null on
    /// this error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlCompilationUnit( ref LocationInfo locationInfo ) : base( ref locationInfo, true )
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlCompilationUnit( PlainAtom node ) : base( node )
    {
    }

    public readonly Sequence<ISqlTopLevelStatement> Statements;

    public const string NodeName = "CompilationUnit";
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return SqlConstants.CompilationUnit; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot )
    {
        // Slot 0 is the only child, matching SlotCount of 1, so any other index throws.
        switch( index )
        {
            case 0:
                return Statements.Fill( ref slot );
            default:
                throw new ArgumentException( "Index out of bounds" );
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 1; }
    }

    static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlCompilationUnit, Builder> Factory
    {
        // Creates the NodeFactory on first access and returns that same instance afterwards.
        get { return factory ?? ( factory = new NodeFactory() ); }
    }

    [ExcludeFromCodeCoverage]
    public SqlCompilationUnit Copy(
        Sequence<ISqlTopLevelStatement> statements = null,
        ICopyTrackerTokenSource trackerTokenSource = null )
    {
        // A null argument keeps the current Statements, so Copy() with no arguments yields a new
        // node sharing the same sequence; the result is then registered through TrackCopy with the
        // optional token source.
        var result = SqlEmit.Instance.CreateCompilationUnit( statements ?? Statements );
        TrackCopy( result, trackerTokenSource );
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace( ReplacerContext ctx )
    {
        // Rebuilds the node from whatever the replacer context returns for the statement sequence.
        return SqlEmit.Instance.CreateCompilationUnit(
            ctx.Apply( Statements ) );
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SqlCompilationUnit, Builder>
    {
        protected override SqlCompilationUnit CreateErrorNode( ref LocationInfo location )
        {
            return new SqlCompilationUnit( ref location );
        }

        protected override SqlCompilationUnit CreateErrorNode( Sequence<PlainAtom> text )
        {
            return new SqlCompilationUnit( text );
        }

        public override Builder CreateBuilder( SqlCompilationUnit node )
        {
            return new Builder( node );
        }
    }

    [ExcludeFromCodeCoverage]
    [Export( typeof(ISerializerDelegate) )]
    internal class Serializer : CompoundSerializer<SqlCompilationUnit>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren( SqlCompilationUnit node, SerializerContext ctx )
        {
            node.Statements.Serialize( ctx );
        }

        protected override SqlCompilationUnit CreateObject( SerializerContext ctx )
        {
            // Reads back exactly the one sequence that WriteChildren wrote, so the two methods
            // must stay in step if members are ever added.
            return new SqlCompilationUnit( Sequence<ISqlTopLevelStatement>.Read( ctx ), 0 );
        }
    }

    const long uniqueKey = 639276723486234036L;
    public IEnumerable<IScriptStat> GetStatements()
    {
        yield break;
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlCompilationUnit>
    {
        public Builder( SqlCompilationUnit origin = null )
        : base( origin )
        {
            // Starts from the origin's sequence, so an untouched builder reproduces it.
            if( origin != null )
            {
                statements = origin.Statements;
            }
        }

        public override int TypeId
        {
            get { return SqlConstants.CompilationUnit; }
        }

        Sequence<ISqlTopLevelStatement> statements;
        SequenceBuilder<ISqlTopLevelStatement> statementsBuilder;
        public SequenceBuilder<ISqlTopLevelStatement> StatementsBuilder
        {
            get
            {
                // Created on first use from the current statements; once it exists, BuildImpl
                // prefers its built result over the plain field.
                return statementsBuilder ??
                    ( statementsBuilder = CreateSequenceBuilder<ISqlTopLevelStatement>( statements ) );
            }
        }

        public Sequence<ISqlTopLevelStatement> Statements
        {
            get
            {
                return statements;
            }
            set
            {
                statements = value;
                SetModified();
                // Dropping the sequence builder lets the newly assigned value win at build time;
                // otherwise BuildImpl would still use the edits made before this assignment.
                statementsBuilder = null;
            }
        }

        protected override SqlCompilationUnit BuildImpl()
        {
            if( Origin != null )
            {
                // With an origin, building copies it so that copy tracking applies; for example,
                // an unedited builder passes origin.Statements and gets a fresh node holding the
                // same sequence.
                return Origin.Copy( statementsBuilder?.Build() ?? statements, CopyTrackerToken );
            }

            try
            {
                return SqlEmit.Instance.CompilationUnit( statementsBuilder?.Build() ?? statements );
            }
            catch( ArgumentNullException e )
            {
                // Turns an ArgumentNullException raised by the SqlEmit call into the base class's
                // missing-member exception.
                throw GetMissingMemberException( e );
            }
        }
    }
}
