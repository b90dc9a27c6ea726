/*
 * Defines the syntax-tree node for a TRANSFORM clause: a TRANSFORM keyword followed by a
 * comma-separated list of FOR TYPE clauses. The validating constructors reject a null keyword or
 * list before chaining to protected constructors that store them, and the remaining constructors
 * build error nodes. GetSlot exposes the keyword and then the list, and the serializer writes and
 * reads them in that order. Copy, Replace and the nested Builder create fresh nodes through PgEmit
 * instead of editing this one.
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
    
    // transformClause   ::   
    //		TRANSFORM FOR TYPE DataType (COMMA DataType)*
    public partial class PgTransformClause : SqlCompound , ISqlRoutineCharacteristic, ISqlDdlOption, ISqlOrderSensitiveOption {
        /// <summary>
        /// Required keyword. Copy and the Builder offer no way to change it.
        /// </summary>
        public readonly SqlKeyword Transform;
        /// <summary>
        /// Required list. It must not be null, but its element count is not checked here.
        /// </summary>
        public readonly Sequence<PgForTypeClause, SqlComma> ForTypeClause;
        public const string NodeName = "TransformClause";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Key that the nested Serializer reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723732176093L;

        /// <summary>
        /// Runs MemberValidation before chaining. Because it returns true whenever it returns at
        /// all, transform is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgTransformClause( 
        SqlKeyword transform,
        Sequence<PgForTypeClause, SqlComma> forTypeClause ) : this( MemberValidation(transform, forTypeClause) ? transform : null , forTypeClause , 0 ) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
        SqlKeyword transform,
        Sequence<PgForTypeClause, SqlComma> forTypeClause ) {
            // Transform is checked first, so with both arguments null the exception names
            // Transform.
            String nullMember = transform == null ? nameof( Transform ) :
                                forTypeClause == null ? nameof( ForTypeClause ) :
                                null;
            if( nullMember != null ) {
                throw new ArgumentNullException( nullMember, "PgTransformClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this overload. It stores members unchecked and is
        /// the one the serializer calls; unlike the location overload, it gives the base no
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgTransformClause( 
        SqlKeyword transform,
        Sequence<PgForTypeClause, SqlComma> forTypeClause,
        int __filler  ) : base(0)  {
            _ = InitToken; // Access to trigger static ctor
            Transform = transform;
            ForTypeClause = forTypeClause;
        }

        /// <summary>
        /// Validating overload that also records where the clause came from.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgTransformClause( 
        SqlKeyword transform,
        Sequence<PgForTypeClause, SqlComma> forTypeClause,
        ref LocationInfo locationInfo ) : this( ref locationInfo , MemberValidation(transform, forTypeClause) ? transform : null , forTypeClause ) {}

        /// <summary>
        /// Passes isError as false, marking a normal, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgTransformClause( ref LocationInfo locationInfo,
        SqlKeyword transform,
        Sequence<PgForTypeClause, SqlComma> forTypeClause ) : base(ref locationInfo, false)  {
            _ = InitToken; // Access to trigger static ctor
            Transform = transform;
            ForTypeClause = forTypeClause;
        }

        /// <summary>
        /// Error or normal node at a location, chosen by isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgTransformClause( ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError)  {
            _ = InitToken;
        }

        /// <summary>
        /// Error node holding the raw text that could not be parsed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgTransformClause( Sequence<PlainAtom> text ) : base(text)  {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location, with isError fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgTransformClause( ref LocationInfo locationInfo )
        : base(ref locationInfo, true)  {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgTransformClause( PlainAtom node ):base(node)  {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.TransformClause; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
        {
            // Slot 0 is Transform and slot 1 is the list, matching the SlotCount of 2. Index 2 or
            // higher throws ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill( Transform );
                case 1:
                    return ForTypeClause.Fill( ref slot );
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Built on first read and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgTransformClause,PgTransformClause.Builder> Factory { 
            get {return factory ?? (factory = new NodeFactory());} 
        }

        /// <summary>
        /// A null forTypeClause keeps the current list, and Transform is reused as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgTransformClause Copy(
        Sequence<PgForTypeClause, SqlComma> forTypeClause = null,
         ICopyTrackerTokenSource trackerTokenSource = null )
        {
            PgTransformClause replacementNode = PgEmit.Instance.CreateTransformClause( 
            Transform,
            forTypeClause ?? ForTypeClause  );
            // Associates the copy with this node through the optional tracker token source.
            TrackCopy(replacementNode, trackerTokenSource);
            return replacementNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace( ReplacerContext ctx )
        {
            // Applies the replacer to each child in slot order and builds a new clause from the
            // results.
            return PgEmit.Instance.CreateTransformClause(
            ctx.Apply<SqlKeyword>( Transform ),
            ctx.Apply<PgForTypeClause, SqlComma>( ForTypeClause ) );
        }      

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

        /// <summary>
        /// Initializes InitToken from PgLanguageServices; the constructors read it before storing
        /// members.
        /// </summary>
        static PgTransformClause()
        {
            InitToken = PgLanguageServices.InitToken;
        }
    }
    
    public partial class PgTransformClause : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlOrderSensitiveOption 
    {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgTransformClause, PgTransformClause.Builder> 
        {
            protected override PgTransformClause CreateErrorNode( ref LocationInfo location )
            {
                return new PgTransformClause( ref location );
            }

            protected override PgTransformClause CreateErrorNode( Sequence<PlainAtom> text )
            {
                return new PgTransformClause( text );
            }

            public override PgTransformClause.Builder CreateBuilder( PgTransformClause node )
            {
                return new PgTransformClause.Builder( node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof( ISerializerDelegate ))]
        internal class Serializer : Compound.CompoundSerializer<PgTransformClause> 
        {
            /// <summary>
            /// Stored with each serialized clause so that reading can find this serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(PgTransformClause node, SerializerContext ctx) 
            {
                // Written in slot order; CreateObject below reads them back in the same order.
                ctx.Write( node.Transform );
                node.ForTypeClause.Serialize(ctx);
            }

            protected override PgTransformClause CreateObject( SerializerContext ctx ) 
            {
                // Uses the filler constructor, so the null checks are not repeated on read.
                return new PgTransformClause(
                    (SqlKeyword)ctx.Read() /* Transform */,
                    Sequence<PgForTypeClause, SqlComma>.Read(ctx) /* ForTypeClause */,
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgTransformClause> 
        {
            /// <summary>
            /// Starts as the origin's list, or null when the builder has no origin.
            /// </summary>
            private Sequence<PgForTypeClause, SqlComma> forTypeClause;
            private SequenceBuilder<PgForTypeClause, SqlComma> forTypeClauseBuilder;

            public Builder(PgTransformClause origin = null) : base(origin)
            {
                if (origin != null) 
                {
                    forTypeClause = origin.ForTypeClause;
                }                
            }
            
            public override int TypeId 
            {
                get {return PgConstants.TransformClause;}
            }         
            
            public SequenceBuilder<PgForTypeClause, SqlComma> ForTypeClauseBuilder
            { 
                get {
                    // Created lazily from the current list and cached. While it exists, BuildImpl
                    // uses its output instead of forTypeClause.
                    return forTypeClauseBuilder ?? (forTypeClauseBuilder = CreateSequenceBuilder( forTypeClause ));
                } 
            }
            
            public Sequence<PgForTypeClause, SqlComma> ForTypeClause 
            { 
                get { return forTypeClause; }
                set 
                { 
                    forTypeClause = value;
                    SetModified();
                    // Discards the cached builder so that a later build does not use edits made to
                    // the replaced list.
                    forTypeClauseBuilder = null;
                }
            }

            protected override PgTransformClause BuildImpl()
            {
                if( Origin != null ) 
                {
                    // With an origin, Copy keeps its Transform and takes the builder's list,
                    // preferring the SequenceBuilder output when one was requested.
                    return Origin.Copy(
                    forTypeClauseBuilder?.Build() ?? forTypeClause,
                    CopyTrackerToken );
                } else 
                {
                    try 
                    {
                        // Without an origin, the clause is created from the list and the comments.
                        // An ArgumentNullException is turned into the builder's missing-member
                        // exception.
                        return PgEmit.Instance.TransformClause(
                    forTypeClauseBuilder?.Build() ?? forTypeClause,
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
