/*
 * Defines the syntax-tree node for a PostgreSQL RAISE statement: the inherited Raise keyword and
 * Options list, plus an optional Level keyword. The validating constructors reject a null Raise or
 * Options, then chain to protected constructors that store the members. The other constructors
 * build error nodes from a location or from raw text. Tree walkers read the three children through
 * GetSlot in the fixed order Raise, Level, Options, and the serializer writes and reads them in
 * that same order. Copy, Replace and the Builder produce new nodes through PgEmit rather than
 * changing this one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    
    [Category("Statement", true, false)]
    [GrammarElement("RAISE", true, false)]
    public partial class PgRaiseStat : SqlRaise, IPgAst {
        /// <summary>
        /// Optional level keyword. An empty Option is allowed here, which is why MemberValidation
        /// checks only Raise and Options.
        /// </summary>
        [AfterAttribute("Raise")]
        public readonly Option<PgRaiseLevelKeyword> Level;
        public const string NodeName = "RaiseStat";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Identifier that the nested Serializer reports as its Key.
        /// </summary>
        private const long uniqueKey = 639276723732178167L;

        /// <summary>
        /// Validates first, then passes to the filler overload. The conditional always yields
        /// raise, because MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgRaiseStat( 
        SqlKeyword raise,
        Option<PgRaiseLevelKeyword> level,
        Sequence<ISqlRaiseOption, SqlComma> options ) : this( MemberValidation(raise, options) ? raise : null , level , options , 0 ) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
        SqlKeyword raise,
        Sequence<ISqlRaiseOption, SqlComma> options ) {
            // Raise is tested before Options, so when both are null the exception names Raise.
            String nullMember = raise == null ? nameof( Raise ) :
                                options == null ? nameof( Options ) :
                                null;
            if( nullMember != null ) {
                throw new ArgumentNullException( nullMember, "PgRaiseStat must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only separates this signature from the validating one. It stores members
        /// without null checks, which lets the serializer rebuild a node directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgRaiseStat( 
        SqlKeyword raise,
        Option<PgRaiseLevelKeyword> level,
        Sequence<ISqlRaiseOption, SqlComma> options,
        int __filler  ) : base(raise, options, 0)  {
            _ = InitToken; // Access to trigger static ctor
            Level = level;
        }

        /// <summary>
        /// Same validation as the first constructor, but the node also records its source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgRaiseStat( 
        SqlKeyword raise,
        Option<PgRaiseLevelKeyword> level,
        Sequence<ISqlRaiseOption, SqlComma> options,
        ref LocationInfo locationInfo ) : this( ref locationInfo , MemberValidation(raise, options) ? raise : null , level , options ) {}

        [ExcludeFromCodeCoverage]
        protected PgRaiseStat( ref LocationInfo locationInfo,
        SqlKeyword raise,
        Option<PgRaiseLevelKeyword> level,
        Sequence<ISqlRaiseOption, SqlComma> options ) : base(ref locationInfo, raise, options)  {
            _ = InitToken; // Access to trigger static ctor
            Level = level;
        }

        /// <summary>
        /// Builds a node at a location, passing isError straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgRaiseStat( ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError)  {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgRaiseStat( Sequence<PlainAtom> text ) : base(text)  {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location, with isError fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgRaiseStat( ref LocationInfo locationInfo )
        : base(ref locationInfo, true)  {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgRaiseStat( PlainAtom node ):base(node)  {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.RaiseStat; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
        {
            // Index 0 is Raise, 1 is Level and 2 is Options. This order must agree with SlotCount
            // and with the serializer. Any other index, for example 3, throws ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill( Raise );
                case 1:
                    // Level and Options fill the slot themselves, so an empty Level is handled by
                    // its Option.
                    return Level.Fill( ref slot );
                case 2:
                    return Options.Fill( ref slot );
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created on first read and reused for every later read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgRaiseStat,PgRaiseStat.Builder> Factory { 
            get {return factory ?? (factory = new NodeFactory());} 
        }

        /// <summary>
        /// The level parameter is a Nullable so that null means keep the current Level, while a
        /// supplied empty Option clears it. A null options likewise keeps Options. Raise is carried
        /// over unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgRaiseStat Copy(
        Nullable<Option<PgRaiseLevelKeyword>> level = default ,
        Sequence<ISqlRaiseOption, SqlComma> options = null,
         ICopyTrackerTokenSource trackerTokenSource = null )
        {
            PgRaiseStat replacementNode = PgEmit.Instance.CreateRaiseStat( 
            Raise,
            level.HasValue ? level.Value : Level  ,
            options ?? Options  );
            // Links the new node to this one through the optional token source.
            TrackCopy(replacementNode, trackerTokenSource);
            return replacementNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace( ReplacerContext ctx )
        {
            // Each child passes through the replacer context in slot order, and the results build
            // a new node.
            return PgEmit.Instance.CreateRaiseStat(
            ctx.Apply<SqlKeyword>( Raise ),
            ctx.Apply<PgRaiseLevelKeyword>( Level ),
            ctx.Apply<ISqlRaiseOption, SqlComma>( Options ) );
        }      

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

        /// <summary>
        /// Copies the language-services token, so initializing this type also reads
        /// PgLanguageServices.InitToken.
        /// </summary>
        static PgRaiseStat()
        {
            InitToken = PgLanguageServices.InitToken;
        }
    }
    
    public partial class PgRaiseStat : SqlRaise, IPgAst 
    {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgRaiseStat, PgRaiseStat.Builder> 
        {
            protected override PgRaiseStat CreateErrorNode( ref LocationInfo location )
            {
                return new PgRaiseStat( ref location );
            }

            protected override PgRaiseStat CreateErrorNode( Sequence<PlainAtom> text )
            {
                return new PgRaiseStat( text );
            }

            public override PgRaiseStat.Builder CreateBuilder( PgRaiseStat node )
            {
                return new PgRaiseStat.Builder( node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof( ISerializerDelegate ))]
        internal class Serializer : Compound.CompoundSerializer<PgRaiseStat> 
        {
            /// <summary>
            /// Written with each node so that the matching serializer can be found when reading.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(PgRaiseStat node, SerializerContext ctx) 
            {
                // Children are written in slot order, and CreateObject must read them back in the
                // same order.
                ctx.Write( node.Raise );
                node.Level.Serialize(ctx);
                node.Options.Serialize(ctx);
            }

            protected override PgRaiseStat CreateObject( SerializerContext ctx ) 
            {
                // Uses the filler constructor, so a deserialized node skips the null checks.
                return new PgRaiseStat(
                    (SqlKeyword)ctx.Read() /* Raise */,
                    Option<PgRaiseLevelKeyword>.Read(ctx) /* Level */,
                    Sequence<ISqlRaiseOption, SqlComma>.Read(ctx) /* Options */,
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgRaiseStat> 
        {
            /// <summary>
            /// Held as a plain keyword, and left unset when the origin had no Level.
            /// </summary>
            private PgRaiseLevelKeyword level;
            private Sequence<ISqlRaiseOption, SqlComma> options;
            private SequenceBuilder<ISqlRaiseOption, SqlComma> optionsBuilder;

            public Builder(PgRaiseStat origin = null) : base(origin)
            {
                if (origin != null) 
                {
                    if( origin.Level.HasValue ) 
                    {
                        level = origin.Level.Value;
                    }
                    options = origin.Options;
                }                
            }
            
            public override int TypeId 
            {
                get {return PgConstants.RaiseStat;}
            }         
            
            public PgRaiseLevelKeyword Level
            { 
                get { return level; }
                set { 
                    level = value; 
                    SetModified();
                }
            }
            
            public SequenceBuilder<ISqlRaiseOption, SqlComma> OptionsBuilder
            { 
                get {
                    // Made on first access from the current options and then cached. Once it
                    // exists, BuildImpl prefers its result over options.
                    return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder( options ));
                } 
            }
            
            public Sequence<ISqlRaiseOption, SqlComma> Options 
            { 
                get { return options; }
                set 
                { 
                    options = value;
                    SetModified();
                    // Dropping the cached builder keeps a later build from using edits made
                    // against the old sequence.
                    optionsBuilder = null;
                }
            }

            protected override PgRaiseStat BuildImpl()
            {
                if( Origin != null ) 
                {
                    // The cast wraps level in an Option and hands Copy a set Nullable, so the
                    // builder's level replaces the origin's rather than being ignored.
                    return Origin.Copy(
                    (Option<PgRaiseLevelKeyword>)level,
                    optionsBuilder?.Build() ?? options,
                    CopyTrackerToken );
                } else 
                {
                    try 
                    {
                        // Without an origin, the node is created from level, options and the
                        // collected comments. An ArgumentNullException thrown here is rethrown as
                        // the exception GetMissingMemberException makes from it.
                        return PgEmit.Instance.RaiseStat(
                    level,
                    optionsBuilder?.Build() ?? options,
                    Comments );
                    }
                    catch(ArgumentNullException e) 
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }

        }
    }
}
