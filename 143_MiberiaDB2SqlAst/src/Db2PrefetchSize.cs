/*
 * Represents a DB2 tablespace prefetch-size option as a syntax tree node with three children: the
 * PREFETCHSIZE keyword, a choice between a page-count expression and a keyword, and an optional
 * size-kind keyword. The internal constructors reject a missing keyword or choice and then chain
 * to protected constructors that assign the fields, while the error-node constructors leave the
 * fields at their defaults. GetSlot exposes the children by index in the same order that the
 * Serializer writes and reads them. Copy, Replace and the nested Builder all produce new nodes
 * through Db2Emit rather than changing an existing node.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2PrefetchSize : Db2TablespaceBodyOption
    {
        public const string NodeName = "PrefetchSize";
        static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key, so it must stay distinct from the keys of other
        /// serialized node types.
        /// </summary>
        private const long uniqueKey = 639276723740806820L;
        public readonly Db2Keyword PREFETCHSIZE;
    public readonly Choice<SqlExpr, Db2Keyword> NumberOfPagesOrAutomatic;

    public readonly Option<Db2SizeKindKeyword> SizeKind;


        /// <summary>
        /// Validation runs inside the chaining expression, so it happens before any field is set;
        /// because MemberValidation either throws or returns true, the ternary always passes
        /// pREFETCHSIZE through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2PrefetchSize(Db2Keyword pREFETCHSIZE,Choice<SqlExpr, Db2Keyword> numberOfPagesOrAutomatic,Option<Db2SizeKindKeyword> sizeKind)
            	:this(MemberValidation(pREFETCHSIZE,numberOfPagesOrAutomatic) ? pREFETCHSIZE:null,numberOfPagesOrAutomatic,sizeKind,0) {
            	}


        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword pREFETCHSIZE,Choice<SqlExpr, Db2Keyword> numberOfPagesOrAutomatic) {   
                // PREFETCHSIZE is checked first, so if both members are null only "PREFETCHSIZE"
                // is reported; SizeKind is not checked because an empty Option is valid.
                string nullMemberName = pREFETCHSIZE == null ? "PREFETCHSIZE" : numberOfPagesOrAutomatic.Value == null ? "NumberOfPagesOrAutomatic": null;
                if (nullMemberName != null) {
                    throw new ArgumentNullException(nullMemberName, "Db2PrefetchSize must not contain null members.");
                }
                return true;
            }

        /// <summary>
        /// The trailing int parameter only sets this overload's signature apart from the internal
        /// one; it skips validation, which is how the Serializer rebuilds nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2PrefetchSize(Db2Keyword pREFETCHSIZE,Choice<SqlExpr, Db2Keyword> numberOfPagesOrAutomatic,Option<Db2SizeKindKeyword> sizeKind,int __filler)
            	:base(0){
            this.PREFETCHSIZE = pREFETCHSIZE;
            this.NumberOfPagesOrAutomatic = numberOfPagesOrAutomatic;
            this.SizeKind = sizeKind;
            	}

        /// <summary>
        /// Follows the same validation as the first constructor, but chains to the located
        /// constructor, which passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2PrefetchSize(Db2Keyword pREFETCHSIZE,Choice<SqlExpr, Db2Keyword> numberOfPagesOrAutomatic,Option<Db2SizeKindKeyword> sizeKind,ref LocationInfo locationInfo):this(ref locationInfo,MemberValidation(pREFETCHSIZE,numberOfPagesOrAutomatic) ? pREFETCHSIZE : null,numberOfPagesOrAutomatic,sizeKind) {}

        [ExcludeFromCodeCoverage]
        protected Db2PrefetchSize(ref LocationInfo locationInfo,Db2Keyword pREFETCHSIZE,Choice<SqlExpr, Db2Keyword> numberOfPagesOrAutomatic,Option<Db2SizeKindKeyword> sizeKind)
            	:base(ref locationInfo,false) {
            this.PREFETCHSIZE = pREFETCHSIZE;
            this.NumberOfPagesOrAutomatic = numberOfPagesOrAutomatic;
            this.SizeKind = sizeKind;
            	}

        /// <summary>
        /// Passes the caller's isError flag to the base and leaves all three fields at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2PrefetchSize(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}


        /// <summary>
        /// Used by NodeFactory to build an error node from raw text; the fields stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2PrefetchSize(Sequence<PlainAtom> text)
            	: base(text) {
                }

        /// <summary>
        /// Builds an error node from a location only, passing isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2PrefetchSize(ref LocationInfo locationInfo)
            	: base(ref locationInfo, true) {
                }

        [ExcludeFromCodeCoverage]
        protected Db2PrefetchSize(PlainAtom node)
            	: base(node) {
                }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.PrefetchSize; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The indices 0 to 2 must agree with SlotCount and with the Serializer's write order;
            // any other index throws.
            switch(index)
            {
            case 0: return slot.Fill(PREFETCHSIZE);
            case 1: return NumberOfPagesOrAutomatic.Fill(ref slot);
            case 2: return SizeKind.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }


        /// <summary>
        /// The factory is created on first access and reused after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2PrefetchSize, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A default Choice has Kind None, which means "keep the current value", and a null
        /// Nullable keeps the current SizeKind. Passing an Option, even an empty one, replaces
        /// SizeKind. For example, Copy(sizeKind: x) keeps NumberOfPagesOrAutomatic and PREFETCHSIZE
        /// and takes x.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2PrefetchSize Copy(Choice<SqlExpr, Db2Keyword> numberOfPagesOrAutomatic=default(Choice<SqlExpr, Db2Keyword>),Nullable<Option<Db2SizeKindKeyword>> sizeKind=default(Nullable<Option<Db2SizeKindKeyword>>), ICopyTrackerTokenSource trackerTokenSource = null) {
            Db2PrefetchSize result = Db2Emit.Instance.CreatePrefetchSize(PREFETCHSIZE,numberOfPagesOrAutomatic.Kind==ChoiceKind.None ? NumberOfPagesOrAutomatic : numberOfPagesOrAutomatic,sizeKind.HasValue? sizeKind.Value: SizeKind);
            // Links the copy to this node through the token source, which may be null.
            TrackCopy(result, trackerTokenSource); 
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to every child, including the keyword, and rebuilds the node
            // from the results.
            return Db2Emit.Instance.CreatePrefetchSize(ctx.Apply(PREFETCHSIZE),ctx.Apply(NumberOfPagesOrAutomatic),ctx.Apply(SizeKind));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2PrefetchSize, Db2PrefetchSize.Builder>
        {
            protected override Db2PrefetchSize CreateErrorNode(ref LocationInfo location) {
                return new Db2PrefetchSize(ref location);
            }
            protected override Db2PrefetchSize CreateErrorNode(Sequence<PlainAtom> text) {
                return new Db2PrefetchSize(text);
            }
            public override Builder CreateBuilder(Db2PrefetchSize node)
            { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2PrefetchSize>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(Db2PrefetchSize node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject.
                ctx.Write(node.PREFETCHSIZE);
                node.NumberOfPagesOrAutomatic.Serialize(ctx); 
                node.SizeKind.Serialize(ctx); 
            }
            protected override Db2PrefetchSize CreateObject(SerializerContext ctx)
            {
                // The constructor with the trailing 0 assigns the values read from the stream
                // without running the null validation.
                return new Db2PrefetchSize
                    (
                     (Db2Keyword) ctx.Read(),
                    Choice<SqlExpr, Db2Keyword>.Read(ctx),
                    Option<Db2SizeKindKeyword>.Read(ctx),
                0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2PrefetchSize>
        {    
            /// <summary>
            /// When an origin is given, the builder takes its choice and, if one is present, its
            /// size kind; PREFETCHSIZE comes from the origin later, inside Copy.
            /// </summary>
            public Builder(Db2PrefetchSize origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.numberOfPagesOrAutomatic = origin.NumberOfPagesOrAutomatic;
                    if (origin.SizeKind.HasValue)
                    {
                        this.sizeKind = origin.SizeKind.Value;
                    }
                }
            }

            public override int TypeId { get { return Db2Constants.PrefetchSize; } }

            Choice<SqlExpr, Db2Keyword> numberOfPagesOrAutomatic;
            ChoiceBuilder<SqlExpr, Db2Keyword> numberOfPagesOrAutomaticBuilder;
            /// <summary>
            /// The choice builder is created on first access, seeded from the current choice; once
            /// it exists, BuildImpl builds from it and stores the result back in
            /// numberOfPagesOrAutomatic.
            /// </summary>
            public ChoiceBuilder<SqlExpr, Db2Keyword> NumberOfPagesOrAutomaticBuilder { get { return this.numberOfPagesOrAutomaticBuilder ?? (this.numberOfPagesOrAutomaticBuilder = CreateChoiceBuilder(this.numberOfPagesOrAutomatic)); } }

            public Choice<SqlExpr, Db2Keyword> NumberOfPagesOrAutomatic {
                get {
                    return this.numberOfPagesOrAutomatic; 
                }
                set
                {
                    // Null is rejected only when building from scratch; with an origin, null is
                    // accepted here.
                    if(Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException("value", "NumberOfPagesOrAutomatic value can't be null.");
                    }
                    numberOfPagesOrAutomatic = value;
                    SetModified();
                    // Drops any existing choice builder, so BuildImpl uses the value just set
                    // instead of rebuilding from a stale builder.
                    this.numberOfPagesOrAutomaticBuilder = null;
                }
            }
            Db2SizeKindKeyword sizeKind;
            public Db2SizeKindKeyword SizeKind {
                get {
                    return sizeKind;
                }
                set {
                    // No null check is made here; the value goes to Copy or PrefetchSize as it is.
                    sizeKind = value;
                    SetModified();
                }
            }
            protected override Db2PrefetchSize BuildImpl()
            {
                if(Origin != null)
                {
                    var origin = Origin;
                        // Builds the nested choice if a builder for it exists, then copies the
                        // origin with the current values and the builder's tracker token.
                        return origin.Copy(numberOfPagesOrAutomaticBuilder!=null? this.numberOfPagesOrAutomatic = numberOfPagesOrAutomaticBuilder.Build() : this.numberOfPagesOrAutomatic,sizeKind,CopyTrackerToken );
                }
                try
                {
                    var K = Db2Emit.Instance;
                    // Builds a fresh node with the collected comments; a missing required member
                    // raises ArgumentNullException inside the emitter.
                    return K.PrefetchSize(numberOfPagesOrAutomaticBuilder!=null? this.numberOfPagesOrAutomatic = numberOfPagesOrAutomaticBuilder.Build() : this.numberOfPagesOrAutomatic,sizeKind,Comments);
                }
                catch(ArgumentNullException missingMember)
                {
                    // Turns the null-argument failure into the builder's missing-member exception.
                    throw GetMissingMemberException(missingMember);
                }
            }
        }
    }
}
