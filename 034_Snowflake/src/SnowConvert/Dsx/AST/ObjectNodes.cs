/*
 * Defines two immutable syntax-tree nodes for DSX top-level blocks, each holding a Begin keyword,
 * a block keyword, optional or repeated content, and closing End keywords. Parser-facing
 * constructors reject null required members before storing them, while the serializer and the
 * error-node constructors bypass that check. Each node exposes its children as six ordered slots,
 * and that same order is used by serialization and by replacement. A nested Builder edits a node:
 * it starts from an existing node (Origin) or from scratch and produces a new node through DsxEmit
 * rather than mutating the original.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Dsx.AST
{
    /// <summary>
    /// Node for a block whose body is a sequence of property entries (BFields) plus an optional
    /// Identifier property, framed by opening and closing keyword pairs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DsxBpBinary : DsxTopLevelElement
    {
        public const string NodeName = "BpBinary";

        /// <summary>
        /// Identifies this node type in serialized data; it must stay distinct from every other
        /// serializer's key, including DsxBpSource's key, or reading back would build the wrong
        /// node type.
        /// </summary>
        private const long uniqueKey = 639276723401534045L;

        /// <summary>
        /// Required keyword members; the validating constructors reject null for these and for
        /// BFields.
        /// </summary>
        public readonly DsxKeyword Begin;
        public readonly DsxKeyword DsBpBinary;
        /// <summary>
        /// Optional, so it is exempt from null validation; an absent Identifier is an empty option
        /// rather than null.
        /// </summary>
        public readonly Option<DsxProperty> Identifier;
        public readonly Sequence<DsxProperty> BFields;
        public readonly DsxKeyword End;
        public readonly DsxKeyword DsBpBinaryEnd;

        /// <summary>
        /// Constructor chaining allows no statements before the base call, so MemberValidation runs
        /// inside the argument expression and either throws or yields begin unchanged.
        /// </summary>
        internal DsxBpBinary( DsxKeyword begin, DsxKeyword dsBpBinary, Option<DsxProperty> identifier, Sequence<DsxProperty> bFields, DsxKeyword end, DsxKeyword dsBpBinaryEnd )
            : this( ( MemberValidation ( begin, dsBpBinary, bFields, end, dsBpBinaryEnd ) ? begin : null ), dsBpBinary, identifier, bFields, end, dsBpBinaryEnd, 0 ) {}

        /// <summary>
        /// Checks the required members in declaration order and reports only the first null one;
        /// for example, if both DsBpBinary and End are null, the exception names "DsBpBinary".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation ( DsxKeyword begin, DsxKeyword dsBpBinary, Sequence<DsxProperty> bFields, DsxKeyword end, DsxKeyword dsBpBinaryEnd )
        {
            var paramName = 
                begin == null ? "Begin" : 
                dsBpBinary == null ? "DsBpBinary" : 
                bFields == null ? "BFields" : 
                end == null ? "End" : 
                dsBpBinaryEnd == null ? "DsBpBinaryEnd" : 
                null;
            if ( paramName != null )  throw new System.ArgumentNullException ( paramName, "DsxBpBinary must not contain null members." );
            // Always true when reached, so the conditional in the calling constructor never
            // actually substitutes null for begin.
            return true;
        }

        /// <summary>
        /// The unused int parameter gives this overload a signature distinct from the internal
        /// validating constructor; callers passing 0 store members without any null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DsxBpBinary( DsxKeyword begin, DsxKeyword dsBpBinary, Option<DsxProperty> identifier, Sequence<DsxProperty> bFields, DsxKeyword end, DsxKeyword dsBpBinaryEnd, int __filler)
            : base( 0 )
        {
            
            Begin = begin;
            DsBpBinary = dsBpBinary;
            Identifier = identifier;
            BFields = bFields;
            End = end;
            DsBpBinaryEnd = dsBpBinaryEnd;
        }

        /// <summary>
        /// Same validation as the first constructor, but it also records the source location passed
        /// by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DsxBpBinary( DsxKeyword begin, DsxKeyword dsBpBinary, Option<DsxProperty> identifier, Sequence<DsxProperty> bFields, DsxKeyword end, DsxKeyword dsBpBinaryEnd, ref LocationInfo locationInfo)
            : this (ref locationInfo, ( MemberValidation ( begin, dsBpBinary, bFields, end, dsBpBinaryEnd ) ? begin : null ), dsBpBinary, identifier, bFields, end, dsBpBinaryEnd ) {}

        [ExcludeFromCodeCoverage]
        protected DsxBpBinary( ref LocationInfo locationInfo, DsxKeyword begin, DsxKeyword dsBpBinary, Option<DsxProperty> identifier, Sequence<DsxProperty> bFields, DsxKeyword end, DsxKeyword dsBpBinaryEnd)
            : base( ref locationInfo, false )
        {
          
            
            Begin = begin;
            DsBpBinary = dsBpBinary;
            Identifier = identifier;
            BFields = bFields;
            End = end;
            DsBpBinaryEnd = dsBpBinaryEnd;
        }

        /// <summary>
        /// The constructors from here down build nodes without child members: from a location with
        /// an explicit error flag, from raw text atoms, from a location always marked as an error,
        /// or from a single atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DsxBpBinary( ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal DsxBpBinary( Sequence<PlainAtom> text ) : base( text ) {}

        [ExcludeFromCodeCoverage]
        protected internal DsxBpBinary( ref LocationInfo locationInfo ) : base( ref locationInfo, isError: true ) {}

        [ExcludeFromCodeCoverage]
        protected DsxBpBinary( PlainAtom node ) : base( node ) {}

        /// <summary>
        /// Type tag shared with the Builder's TypeId, so a builder and the node it produces report
        /// the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return DsxConstants.BpBinary; }
        }

        /// <summary>
        /// Exposes children by position in source order; indexes run 0 to 5 to match SlotCount, and
        /// optional and sequence children fill the slot through their own Fill helpers rather than
        /// slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot( int index, ref Slot slot )
        {
            switch ( index ) {
                case 0: return slot.Fill ( Begin );
                case 1: return slot.Fill ( DsBpBinary );
                case 2: return Identifier.Fill ( ref slot );
                case 3: return BFields.Fill ( ref slot );
                case 4: return slot.Fill ( End );
                case 5: return slot.Fill ( DsBpBinaryEnd );
                default: throw new System.ArgumentException ( "Index out of bounds" );
            }
        }

        /// <summary>
        /// Must equal the number of cases handled by GetSlot; changing one without the other breaks
        /// child enumeration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 6 ; }
        }

        /// <summary>
        /// Lazily created on first access and then reused for every later request.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DsxBpBinary, Builder> Factory
        {
            get { return factory ?? ( factory = new NodeFactory () ); }
        }
        private static NodeFactory factory;

        /// <summary>
        /// Produces a new node instead of changing this one; a null identifier argument keeps the
        /// current Identifier, and a null bFields keeps the current BFields, while the keyword
        /// members are always carried over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DsxBpBinary Copy(Option<DsxProperty>? identifier = default, Sequence<DsxProperty> bFields = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tree = DsxEmit.Instance.CreateBpBinary ( Begin, DsBpBinary, identifier == null ? Identifier : identifier.Value, bFields ?? BFields, End, DsBpBinaryEnd);
            // Associates the copy with this node through the optional token source before
            // returning it.
            TrackCopy(tree, trackerTokenSource);
            return tree;
        }

        /// <summary>
        /// Rebuilds the node with the context applied to every child in slot order, so any child
        /// the context maps to a replacement appears in the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)=>DsxEmit.Instance.CreateBpBinary( ctx.Apply(Begin), ctx.Apply(DsBpBinary), ctx.Apply(Identifier), ctx.Apply(BFields), ctx.Apply(End), ctx.Apply(DsBpBinaryEnd));

        /// <summary>
        /// Supplies error nodes for failed parses and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<DsxBpBinary, Builder>
        {
            protected override DsxBpBinary CreateErrorNode ( ref LocationInfo location ) => new DsxBpBinary( ref location );

            protected override DsxBpBinary CreateErrorNode ( Sequence<PlainAtom> text ) => new DsxBpBinary( text );

            public override Builder CreateBuilder ( DsxBpBinary node ) => new Builder ( node );
        }

        /// <summary>
        /// Serializer of DsxBpBinary.
        /// </summary>
        [ExcludeFromCodeCoverage,Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DsxBpBinary>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes children in the same order as the constructor parameters; CreateObject reads
            /// them back in that order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren( DsxBpBinary node, SerializerContext ctx )
            {
                ctx.Write( node.Begin );
                ctx.Write( node.DsBpBinary );
                node.Identifier.Serialize( ctx );
                node.BFields.Serialize( ctx );
                ctx.Write( node.End );
                ctx.Write( node.DsBpBinaryEnd );
            }

            /// <summary>
            /// C# evaluates arguments left to right, so each ctx.Read() consumes the next written
            /// child in sequence. The filler constructor is used, so deserialized members are not
            /// null-checked.
            /// </summary>
            protected override DsxBpBinary CreateObject( SerializerContext ctx )
            {
                return new DsxBpBinary( (DsxKeyword) ctx.Read(), (DsxKeyword) ctx.Read(), Option<DsxProperty>.Read( ctx ), Sequence<DsxProperty>.Read ( ctx ), (DsxKeyword) ctx.Read(), (DsxKeyword) ctx.Read(), 0);
            }
            
        }

        /// <summary>
        /// Represents a DsxBpBinary being built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DsxBpBinary>
        {
            /// <summary>
            /// When seeded from a node, the identifier is copied only if present, leaving the
            /// member unset otherwise; BFields is copied as the sequence itself.
            /// </summary>
            public Builder ( DsxBpBinary origin = null):base(origin)
            {
                if (origin != null) {
                    if (origin.Identifier.HasValue) identifier.Value = origin.Identifier.Value;
                    bFields = origin.BFields;
                }
            }

            public override int TypeId => DsxConstants.BpBinary ;

            #region Members

            /// <summary>
            /// Holds either a plain value or a nested builder; BuildImpl prefers the nested
            /// builder's output when one is set.
            /// </summary>
            Member<DsxProperty> identifier ;

            public DsxProperty Identifier
            {
                get => identifier.Value;
                set => identifier.SetValue( value, this );
            }

            /// <summary>
            /// Returns a builder for the identifier through the base builder's GetBuilder, passing
            /// the member by reference so the builder it returns is stored in this member.
            /// </summary>
            public TBuilder GetIdentifierBuilder< TNode, TBuilder >( IBuilderFactory < TNode, TBuilder > factory ) where TNode : DsxProperty where TBuilder : BaseBuilder, IAstBuilder < TNode >
            {
                return ( ( BaseBuilder.IBaseBuilder ) this ).GetBuilder ( factory, ref identifier );
            }
            public void SetIdentifierBuilder< TNode >( IAstBuilder<TNode> builder ) where TNode : DsxProperty
            {
                identifier.SetBuilder ( builder, this );
            }

            /// <summary>
            /// Gives callers a proxy bound to this builder's identifier field, reached by reference
            /// through the lambda.
            /// </summary>
            public MemberProxy<DsxProperty> GetIdentifierSlot()
            {
              return CreateMemberProxy ( this, ( Builder builder ) => ref builder.identifier);
            }
            Sequence<DsxProperty> bFields ;

            /// <summary>
            /// Created lazily from the current bFields on first access to BFieldsBuilder, so
            /// untouched sequences are reused without rebuilding.
            /// </summary>
            SequenceBuilder<DsxProperty> bFieldsBuilder ;

            public SequenceBuilder<DsxProperty> BFieldsBuilder
            {
                get { return bFieldsBuilder ?? ( bFieldsBuilder = CreateSequenceBuilder( bFields ) ); }
            }

            public Sequence<DsxProperty> BFields
            {
                get => bFields ;
                // Assigning a whole sequence discards any pending sequence builder; otherwise
                // BuildImpl would prefer the stale builder's output over the new value.
                set {
              bFields = value;
              SetModified();
              bFieldsBuilder = null;
                    }
            }

            #endregion

            /// <summary>
            /// With an Origin, the result is a copy that keeps Origin's keywords and takes the
            /// builder's identifier and fields. Without one, DsxEmit creates a fresh node that also
            /// receives the collected comments.
            /// </summary>
            protected override DsxBpBinary BuildImpl ()
            {
                // The identifier is always wrapped in an option here, so the copy takes it from
                // the builder even when the builder never changed it.
                if ( Origin != null ) return Origin.Copy( Option.New( identifier.Builder?.Build () ?? identifier.Value ), bFields: bFieldsBuilder?.Build () ?? bFields, trackerTokenSource: CopyTrackerToken);
                try {
                                                return DsxEmit.Instance.BpBinary( identifier.Builder?.Build () ?? identifier.Value, bFields: bFieldsBuilder?.Build () ?? bFields, comments: Comments );
                } catch ( System.ArgumentNullException ex ) { throw GetMissingMemberException(ex); }
            }
        }
    }

    /// <summary>
    /// Node for a block with an optional Identifier property and optional terminated source
    /// content, framed by opening and closing keyword pairs; both optional members are exempt from
    /// validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DsxBpSource : DsxTopLevelElement
    {
        public const string NodeName = "BpSource";

        private const long uniqueKey = 639276723401545652L;

        public readonly DsxKeyword Begin;
        public readonly DsxKeyword DsBpSource;
        public readonly Option<DsxProperty> Identifier;
        public readonly Option<DsxTerminatorBlock> SourceContent;
        public readonly DsxKeyword End;
        public readonly DsxKeyword DsBpSourceEnd;

        /// <summary>
        /// Only the four keyword members are validated because SourceContent, unlike BFields in
        /// DsxBpBinary, is optional.
        /// </summary>
        internal DsxBpSource( DsxKeyword begin, DsxKeyword dsBpSource, Option<DsxProperty> identifier, Option<DsxTerminatorBlock> sourceContent, DsxKeyword end, DsxKeyword dsBpSourceEnd )
            : this( ( MemberValidation ( begin, dsBpSource, end, dsBpSourceEnd ) ? begin : null ), dsBpSource, identifier, sourceContent, end, dsBpSourceEnd, 0 ) {}

        /// <summary>
        /// Reports the first null among Begin, DsBpSource, End and DsBpSourceEnd, checked in that
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation ( DsxKeyword begin, DsxKeyword dsBpSource, DsxKeyword end, DsxKeyword dsBpSourceEnd )
        {
            var paramName = 
                begin == null ? "Begin" : 
                dsBpSource == null ? "DsBpSource" : 
                end == null ? "End" : 
                dsBpSourceEnd == null ? "DsBpSourceEnd" : 
                null;
            if ( paramName != null )  throw new System.ArgumentNullException ( paramName, "DsxBpSource must not contain null members." );
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected DsxBpSource( DsxKeyword begin, DsxKeyword dsBpSource, Option<DsxProperty> identifier, Option<DsxTerminatorBlock> sourceContent, DsxKeyword end, DsxKeyword dsBpSourceEnd, int __filler)
            : base( 0 )
        {
            
            Begin = begin;
            DsBpSource = dsBpSource;
            Identifier = identifier;
            SourceContent = sourceContent;
            End = end;
            DsBpSourceEnd = dsBpSourceEnd;
        }

        [ExcludeFromCodeCoverage]
        internal DsxBpSource( DsxKeyword begin, DsxKeyword dsBpSource, Option<DsxProperty> identifier, Option<DsxTerminatorBlock> sourceContent, DsxKeyword end, DsxKeyword dsBpSourceEnd, ref LocationInfo locationInfo)
            : this (ref locationInfo, ( MemberValidation ( begin, dsBpSource, end, dsBpSourceEnd ) ? begin : null ), dsBpSource, identifier, sourceContent, end, dsBpSourceEnd ) {}

        [ExcludeFromCodeCoverage]
        protected DsxBpSource( ref LocationInfo locationInfo, DsxKeyword begin, DsxKeyword dsBpSource, Option<DsxProperty> identifier, Option<DsxTerminatorBlock> sourceContent, DsxKeyword end, DsxKeyword dsBpSourceEnd)
            : base( ref locationInfo, false )
        {
          
            
            Begin = begin;
            DsBpSource = dsBpSource;
            Identifier = identifier;
            SourceContent = sourceContent;
            End = end;
            DsBpSourceEnd = dsBpSourceEnd;
        }

        [ExcludeFromCodeCoverage]
        protected DsxBpSource( ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal DsxBpSource( Sequence<PlainAtom> text ) : base( text ) {}

        [ExcludeFromCodeCoverage]
        protected internal DsxBpSource( ref LocationInfo locationInfo ) : base( ref locationInfo, isError: true ) {}

        [ExcludeFromCodeCoverage]
        protected DsxBpSource( PlainAtom node ) : base( node ) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return DsxConstants.BpSource; }
        }

        /// <summary>
        /// Slot 3 is the optional source content; an absent value is still filled through the
        /// option's own Fill helper.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot( int index, ref Slot slot )
        {
            switch ( index ) {
                case 0: return slot.Fill ( Begin );
                case 1: return slot.Fill ( DsBpSource );
                case 2: return Identifier.Fill ( ref slot );
                case 3: return SourceContent.Fill ( ref slot );
                case 4: return slot.Fill ( End );
                case 5: return slot.Fill ( DsBpSourceEnd );
                default: throw new System.ArgumentException ( "Index out of bounds" );
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 6 ; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<DsxBpSource, Builder> Factory
        {
            get { return factory ?? ( factory = new NodeFactory () ); }
        }
        private static NodeFactory factory;

        /// <summary>
        /// Both optional arguments follow the same rule: null keeps the node's current value,
        /// anything else replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DsxBpSource Copy(Option<DsxProperty>? identifier = default, Option<DsxTerminatorBlock>? sourceContent = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tree = DsxEmit.Instance.CreateBpSource ( Begin, DsBpSource, identifier == null ? Identifier : identifier.Value, sourceContent == null ? SourceContent : sourceContent.Value, End, DsBpSourceEnd);
            TrackCopy(tree, trackerTokenSource);
            return tree;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)=>DsxEmit.Instance.CreateBpSource( ctx.Apply(Begin), ctx.Apply(DsBpSource), ctx.Apply(Identifier), ctx.Apply(SourceContent), ctx.Apply(End), ctx.Apply(DsBpSourceEnd));

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<DsxBpSource, Builder>
        {
            protected override DsxBpSource CreateErrorNode ( ref LocationInfo location ) => new DsxBpSource( ref location );

            protected override DsxBpSource CreateErrorNode ( Sequence<PlainAtom> text ) => new DsxBpSource( text );

            public override Builder CreateBuilder ( DsxBpSource node ) => new Builder ( node );
        }

        /// <summary>
        /// Serializer of DsxBpSource.
        /// </summary>
        [ExcludeFromCodeCoverage,Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DsxBpSource>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Write order must match the reads in CreateObject, which likewise restore the two
            /// optional members through Option.Read.
            /// </summary>
            protected override void WriteChildren( DsxBpSource node, SerializerContext ctx )
            {
                ctx.Write( node.Begin );
                ctx.Write( node.DsBpSource );
                node.Identifier.Serialize( ctx );
                node.SourceContent.Serialize( ctx );
                ctx.Write( node.End );
                ctx.Write( node.DsBpSourceEnd );
            }

            protected override DsxBpSource CreateObject( SerializerContext ctx )
            {
                return new DsxBpSource( (DsxKeyword) ctx.Read(), (DsxKeyword) ctx.Read(), Option<DsxProperty>.Read( ctx ), Option<DsxTerminatorBlock>.Read( ctx ), (DsxKeyword) ctx.Read(), (DsxKeyword) ctx.Read(), 0);
            }
            
        }

        /// <summary>
        /// Represents a DsxBpSource being built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DsxBpSource>
        {
            /// <summary>
            /// Each optional member is copied only if the origin has a value, so an empty option
            /// leaves the builder member unset.
            /// </summary>
            public Builder ( DsxBpSource origin = null):base(origin)
            {
                if (origin != null) {
                    if (origin.Identifier.HasValue) identifier.Value = origin.Identifier.Value;
                    if (origin.SourceContent.HasValue) sourceContent.Value = origin.SourceContent.Value;
                }
            }

            public override int TypeId => DsxConstants.BpSource ;

            #region Members

            Member<DsxProperty> identifier ;

            public DsxProperty Identifier
            {
                get => identifier.Value;
                set => identifier.SetValue( value, this );
            }

            public TBuilder GetIdentifierBuilder< TNode, TBuilder >( IBuilderFactory < TNode, TBuilder > factory ) where TNode : DsxProperty where TBuilder : BaseBuilder, IAstBuilder < TNode >
            {
                return ( ( BaseBuilder.IBaseBuilder ) this ).GetBuilder ( factory, ref identifier );
            }
            public void SetIdentifierBuilder< TNode >( IAstBuilder<TNode> builder ) where TNode : DsxProperty
            {
                identifier.SetBuilder ( builder, this );
            }

            public MemberProxy<DsxProperty> GetIdentifierSlot()
            {
              return CreateMemberProxy ( this, ( Builder builder ) => ref builder.identifier);
            }
            /// <summary>
            /// Like identifier, this member can hold either a finished block or a nested builder
            /// whose output takes precedence at build time.
            /// </summary>
            Member<DsxTerminatorBlock> sourceContent ;

            public DsxTerminatorBlock SourceContent
            {
                get => sourceContent.Value;
                set => sourceContent.SetValue( value, this );
            }

            public TBuilder GetSourceContentBuilder< TNode, TBuilder >( IBuilderFactory < TNode, TBuilder > factory ) where TNode : DsxTerminatorBlock where TBuilder : BaseBuilder, IAstBuilder < TNode >
            {
                return ( ( BaseBuilder.IBaseBuilder ) this ).GetBuilder ( factory, ref sourceContent );
            }
            public void SetSourceContentBuilder< TNode >( IAstBuilder<TNode> builder ) where TNode : DsxTerminatorBlock
            {
                sourceContent.SetBuilder ( builder, this );
            }

            public MemberProxy<DsxTerminatorBlock> GetSourceContentSlot()
            {
              return CreateMemberProxy ( this, ( Builder builder ) => ref builder.sourceContent);
            }

            #endregion

            protected override DsxBpSource BuildImpl ()
            {
                // Both optional members are wrapped with Option.New, so the copy always takes them
                // from the builder rather than falling back to Origin's values.
                if ( Origin != null ) return Origin.Copy( Option.New( identifier.Builder?.Build () ?? identifier.Value ), sourceContent: Option.New( sourceContent.Builder?.Build () ?? sourceContent.Value ), trackerTokenSource: CopyTrackerToken);
                try {
                                                // Without an Origin, DsxEmit creates the node with
                                                // default keywords and the builder's comments; its
                                                // ArgumentNullException is translated the same way
                                                // as in DsxBpBinary.
                                                return DsxEmit.Instance.BpSource( identifier.Builder?.Build () ?? identifier.Value, sourceContent: sourceContent.Builder?.Build () ?? sourceContent.Value, comments: Comments );
                } catch ( System.ArgumentNullException ex ) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
