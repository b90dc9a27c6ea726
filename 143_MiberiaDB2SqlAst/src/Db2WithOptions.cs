/*
 * Represents a parsed DB2 column clause: an optional left parenthesis, a column name, the WITH and
 * OPTIONS keywords, a sequence of column definition options and an optional right parenthesis.
 * Internal constructors check the four required members for null before chaining to protected
 * constructors that store them. Error-node constructors keep only a location or raw text. GetSlot,
 * the serializer and Replace all walk the six children in the same order. Copy and the nested
 * Builder make new instances through Db2Emit, and the builder falls back to its origin's values
 * for anything left unset.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using SnowFlake.Common.Script.Ast;

using Miberia.AnsiSql.AST;


namespace Miberia.DB2.Sql.Ast 
{ 
    public class Db2WithOptions : 
        Db2TypedElement 
    { 
        public const string NodeName = "WithOptions";

        [AfterAttribute(nameof(Lpar))]
        public readonly SqlName ColumnName;

        public readonly SqlKeyword With;

        public readonly Db2Keyword OPTIONS;

        public readonly Sequence<ISqlColumnDefinitionOption> ColumnOptions;

        /// <summary>
        /// Created by the Factory property on first access and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlName columnName,
            SqlKeyword with,
            Db2Keyword oPTIONS,
            Sequence<ISqlColumnDefinitionOption> columnOptions )
        {
            string param = columnName is null ? nameof(ColumnName) :
                with is null ? nameof(With) :
                oPTIONS is null ? nameof(OPTIONS) :
                columnOptions is null ? nameof(ColumnOptions) :
                null;

            if ( param is object )
            {
                throw new ArgumentNullException(param, $"{nameof(Db2WithOptions)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Runs MemberValidation inside the argument list, so the check happens before the chained
        /// constructor stores anything. The conditional always yields lpar, because validation
        /// either returns true or throws. The trailing 0 selects the protected storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2WithOptions(Option<SqlPunctuator> lpar, SqlName columnName, SqlKeyword with, Db2Keyword oPTIONS, Sequence<ISqlColumnDefinitionOption> columnOptions, Option<SqlPunctuator> rpar) : this(MemberValidation(columnName, with, oPTIONS, columnOptions) ? lpar : default, columnName, with, oPTIONS, columnOptions, rpar, 0) { }

        /// <summary>
        /// Does the same validation, but forwards the source location to the location-aware
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2WithOptions(Option<SqlPunctuator> lpar, SqlName columnName, SqlKeyword with, Db2Keyword oPTIONS, Sequence<ISqlColumnDefinitionOption> columnOptions, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnName, with, oPTIONS, columnOptions) ? lpar : default, columnName, with, oPTIONS, columnOptions, rpar) { }

        /// <summary>
        /// Stores members without validation; the unused int only tells this overload apart from
        /// the internal one. The serializer calls it directly, so deserialized nodes skip the null
        /// checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2WithOptions( 
            Option<SqlPunctuator> lpar,
            SqlName columnName,
            SqlKeyword with,
            Db2Keyword oPTIONS,
            Sequence<ISqlColumnDefinitionOption> columnOptions,
            Option<SqlPunctuator> rpar,
            int _ ) : 
            base( lpar, rpar, 0 )
        {
            ColumnName = columnName;
            With = with;
            OPTIONS = oPTIONS;
            ColumnOptions = columnOptions;
        }

        [ExcludeFromCodeCoverage]
        protected Db2WithOptions(
            ref LocationInfo locationInfo,
            Option<SqlPunctuator> lpar,
            SqlName columnName,
            SqlKeyword with,
            Db2Keyword oPTIONS,
            Sequence<ISqlColumnDefinitionOption> columnOptions,
            Option<SqlPunctuator> rpar ) : 
            base( ref locationInfo, lpar, rpar )
        {
            ColumnName = columnName;
            With = with;
            OPTIONS = oPTIONS;
            ColumnOptions = columnOptions;
        }

        /// <summary>
        /// Error-node constructor: no member field is assigned, and the error flag goes to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2WithOptions( ref LocationInfo locationInfo, bool isError ) : 
            base( ref locationInfo, isError )
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2WithOptions( Sequence<PlainAtom> text ) : base( text ) { }

        /// <summary>
        /// NodeFactory uses this for error nodes at a location; it passes true in the base's
        /// isError position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2WithOptions( ref LocationInfo locationInfo ) : base( ref locationInfo, true )
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2WithOptions( PlainAtom node ) : base( node ) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.WithOptions;

        /// <summary>
        /// Exposes children by position: 0 Lpar, 1 ColumnName, 2 With, 3 OPTIONS, 4 ColumnOptions,
        /// 5 Rpar. The optional parens and the sequence fill the slot themselves. Any index outside
        /// 0 to 5 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot( int index, ref Slot slot )
        {
            switch(index)
            {
                case 0:
                    return Lpar.Fill( ref slot );

                case 1:
                    return slot.Fill( ColumnName );

                case 2:
                    return slot.Fill( With );

                case 3:
                    return slot.Fill( OPTIONS );

                case 4:
                    return ColumnOptions.Fill( ref slot );

                case 5:
                    return Rpar.Fill( ref slot );
                    
                default: 
                    throw new ArgumentException( "Index out of bounds" );
           }
        }
        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        [ExcludeFromCodeCoverage]
        public static Factory<Db2WithOptions, Builder> Factory => factory ?? ( factory = new NodeFactory() );

        /// <summary>
        /// Lets base-class copying change only the parentheses. Column name and options are kept
        /// because those arguments default to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Db2TypedElement CopyTypedElement( bool? lpar, bool? rpar, ICopyTrackerTokenSource trackerTokenSource )
            => Copy( lpar: lpar, rpar: rpar, trackerTokenSource: trackerTokenSource );

        /// <summary>
        /// Null arguments keep this node's values. For each paren, null keeps the current one, true
        /// inserts a fresh punctuator and false removes it, so Copy(lpar: false) yields the same
        /// clause without its opening paren. With and OPTIONS are always carried over unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2WithOptions Copy(
            bool? lpar = default,
            SqlName columnName = default,
            Sequence<ISqlColumnDefinitionOption> columnOptions = default,
            bool? rpar = default,
            ICopyTrackerTokenSource trackerTokenSource = default )
        {
            var copy = Db2Emit.Instance.CreateWithOptions(
                lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>) (SqlPunctuator) Miberia.AnsiSql.AST.Punctuator.Lpar : (Option<SqlPunctuator>) Option.Empty : Lpar,
                columnName ?? ColumnName,
                With,
                OPTIONS,
                columnOptions ?? ColumnOptions,
                rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>) (SqlPunctuator) Miberia.AnsiSql.AST.Punctuator.Rpar : (Option<SqlPunctuator>) Option.Empty : Rpar );

            // Records the copy against the optional tracker token source.
            TrackCopy( copy, trackerTokenSource );

            return copy;
        }

        /// <summary>
        /// Rebuilds the node from each child passed through the replacer context, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( ReplacerContext ctx )
            => Db2Emit.Instance.CreateWithOptions(
                   ctx.Apply( Lpar ),
                   ctx.Apply( ColumnName ),
                   ctx.Apply( With ),
                   ctx.Apply( OPTIONS ),
                   ctx.Apply( ColumnOptions ),
                   ctx.Apply( Rpar ) );

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2WithOptions>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// CreateObject must read the children back in exactly this order, using the same
            /// Option and Sequence helpers.
            /// </summary>
            protected override void WriteChildren( Db2WithOptions node, SerializerContext ctx )
            {
                node.Lpar.Serialize( ctx );
                ctx.Write( node.ColumnName );
                ctx.Write( node.With );
                ctx.Write( node.OPTIONS );
                node.ColumnOptions.Serialize( ctx );
                node.Rpar.Serialize( ctx );
            }

            /// <summary>
            /// Passing 0 reaches the non-validating storing constructor.
            /// </summary>
            protected override Db2WithOptions CreateObject( SerializerContext ctx ) =>
                new Db2WithOptions(
                    Option<SqlPunctuator>.Read( ctx ),
                    (SqlName) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    (Db2Keyword) ctx.Read(),
                    Sequence<ISqlColumnDefinitionOption>.Read( ctx ),
                    Option<SqlPunctuator>.Read( ctx ),
                    0 );
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2WithOptions>
        {
            /// <summary>
            /// A paren flag is set to true only when the origin has that paren. Otherwise it stays
            /// null, which Copy treats as keeping the origin's absent paren.
            /// </summary>
            public Builder( Db2WithOptions origin = default ) : base( origin )
            {
                if ( origin is object )
                {
                    if ( origin.Lpar.HasValue )
                    {
                        lpar = origin.Lpar.HasValue ;
                    }
                    columnName.Value = origin.ColumnName;
                    columnOptions = origin.ColumnOptions;
                    if ( origin.Rpar.HasValue )
                    {
                        rpar = origin.Rpar.HasValue ;
                    }
                }
            }

            public override int TypeId => Db2Constants.WithOptions;

            private bool? lpar;
            public bool? Lpar
            {
                get => lpar;
                set
                {
                    lpar = value;
                    SetModified();
                }
            }

            private Member<SqlName> columnName;
            public SqlName ColumnName
            {
                get => columnName.Value;
                // Rejects null at once, so the column name can be missing only if it was never
                // set.
                set => columnName.SetValue( value ?? throw new ArgumentNullException( nameof(value), $"{nameof(ColumnName)} value can't be null." ), this );
            }

            
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory )  
                where TNode: SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ( (IBaseBuilder) this ).GetBuilder<SqlName, TNode, TBuilder>( factory, ref columnName );

            public void SetColumnNameBuilder<TNode>( IAstBuilder<TNode> builder )
                where TNode : SqlName => columnName.SetBuilder( builder, this );

            public MemberProxy<SqlName> GetColumnNameSlot() => CreateMemberProxy( this, b => ref b.columnName );

            /// <summary>
            /// Created on first access from the current columnOptions. At build time it takes
            /// precedence over them.
            /// </summary>
            private SequenceBuilder<ISqlColumnDefinitionOption> columnOptionsBuilder;

            public SequenceBuilder<ISqlColumnDefinitionOption> ColumnOptionsBuilder
                => columnOptionsBuilder ?? ( columnOptionsBuilder = CreateSequenceBuilder( columnOptions ));

            private Sequence<ISqlColumnDefinitionOption> columnOptions;
            public Sequence<ISqlColumnDefinitionOption> ColumnOptions 
            { 
                get => columnOptions; 
                set 
                {
                    columnOptions = value;
                    SetModified();
                    // Dropping the sequence builder makes the newly assigned sequence the one that
                    // gets built. Edits made through the old builder are discarded.
                    columnOptionsBuilder = default;
                }
            }

            private bool? rpar;
            public bool? Rpar
            {
                get => rpar;
                set
                {
                    rpar = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, unset values stay null and Copy keeps the origin's. Without one,
            /// Db2Emit creates the node from the builder's values; the keywords are not supplied
            /// from here.
            /// </summary>
            protected override Db2WithOptions BuildImpl()
            {
                if ( Origin is object )
                {
                    return Origin.Copy(
                        lpar: lpar,
                        columnName: columnName.GetValue(),
                        columnOptions: columnOptionsBuilder?.Build() ?? columnOptions,
                        rpar: rpar,
                        trackerTokenSource: CopyTrackerToken );
                }

                try
                {
                    return Db2Emit.Instance.WithOptions(
                        columnName: columnName.GetValue(),
                        lpar: lpar,
                        columnOptions: columnOptionsBuilder?.Build() ?? columnOptions,
                        rpar: rpar,
                        comments: Comments );
                }
                catch ( ArgumentNullException ex )
                {
                    // Turns the null-argument failure into the base builder's missing-member
                    // error.
                    throw GetMissingMemberException( ex );
                }
            }
        }

        /// <summary>
        /// Supplies error nodes and builders for the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2WithOptions, Builder>
        {
            protected override Db2WithOptions CreateErrorNode( ref LocationInfo location ) =>
                new Db2WithOptions( ref location );

            protected override Db2WithOptions CreateErrorNode( Sequence<PlainAtom> text ) =>
                new Db2WithOptions( text );

            public override Builder CreateBuilder( Db2WithOptions node ) => new Builder( node );
        }
        
        /// <summary>
        /// Serializer key for this node type, returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723740250900;
    } 
} 
