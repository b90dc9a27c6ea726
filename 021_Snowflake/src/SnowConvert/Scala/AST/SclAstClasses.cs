/*
 * Defines three immutable Scala syntax-tree nodes: a type preceded by an operator token, a braced
 * list of refinement statements separated by semicolons, and a bracketed list of type arguments.
 * Each node keeps its children in readonly fields and rejects null children when built through its
 * internal constructors. It exposes the children by slot index, can copy itself with one child
 * swapped, and can rebuild itself through a replacer context. A nested serializer writes the
 * children in a fixed order and reads them back in that same order. A nested factory makes error
 * nodes and builders, and a mutable Builder either copies an origin node or creates a new node
 * through SclEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Node made of an operator token followed by a type; both children are required, so a
    /// non-error instance never holds null in either field.
    /// </summary>
    public class SclLowerType : SclCompound
    {
        public const string NodeName = "LowerType";
        /// <summary>
        /// Slot 0 of this node; the builder does not expose it, so a builder-made copy carries the
        /// origin's operator unchanged.
        /// </summary>
        public readonly SclOperator LowerType;
        public readonly SclType Type;
        #region Sindings
        /// <summary>
        /// Fixed key that ties serialized data to this node kind; the serializer below returns it
        /// as its Key.
        /// </summary>
        private const long uniqueKey = 637649809776186836L;
        #endregion
        #region Common
        /// <summary>
        /// The name comes from the type alone and leaves out the operator, so two nodes with the
        /// same type but different operators report the same name.
        /// </summary>
        public override string GetName()
        {
            return Type.GetName();
        }
        #region Constructors
        /// <summary>
        /// Runs MemberValidation inside the chained constructor's argument list, so a null child
        /// throws before the base constructor runs; the ternary only exists to make that call
        /// happen, since it either returns true or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclLowerType(SclOperator lowerType, SclType type) : this(MemberValidation(lowerType, type) ? lowerType : null, type, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SclOperator lowerType, SclType type)
        {
            // Children are checked in declaration order and only the first null one is named, e.g.
            // a valid operator with a null type throws with parameter name "Type".
            string argumentName = lowerType == null ? nameof(LowerType) : type == null ? nameof(Type) : null;
            return argumentName != null ? throw new System.ArgumentNullException(argumentName, "SclLowerType" + $" must not contain null members.") : true;
        }
        /// <summary>
        /// The unused int parameter only gives this overload a distinct signature; this path skips
        /// validation and records no location, and the serializer's CreateObject uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclLowerType(SclOperator lowerType, SclType type, int __filler) : base(0)
        {
            LowerType = lowerType;
            Type = type;
        }
        /// <summary>
        /// Same validation as the first constructor, but the node also keeps the source location it
        /// was parsed from.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclLowerType(SclOperator lowerType, SclType type, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lowerType, type) ? lowerType : null, type)
        {
        }
        /// <summary>
        /// Passes false to the base constructor, which marks this as a normal node rather than an
        /// error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclLowerType(ref LocationInfo locationInfo, SclOperator lowerType, SclType type) : base(ref locationInfo, false)
        {
            LowerType = lowerType;
            Type = type;
        }
        /// <summary>
        /// Error-node constructors follow: they set no children, so LowerType and Type stay null on
        /// these instances.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclLowerType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclLowerType(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Marks the node as an error with only a location; the factory's CreateErrorNode(ref
        /// LocationInfo) uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclLowerType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclLowerType(PlainAtom node) : base(node)
        {
        }
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.LowerType; } }

        #endregion
        /// <summary>
        /// Maps slot indices to children in source order: 0 is the operator and 1 is the type; any
        /// other index throws, which matches SlotCount of 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(LowerType);
                case 1: return slot.Fill(Type);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        /// <summary>
        /// Cached on first access of Factory and reused afterwards; the property hides the base
        /// class's Factory with one typed for this node and its Builder.
        /// </summary>
        static SclLowerType.Factory213 factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<SclLowerType, SclLowerType.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory213());
            }
        }
        /// <summary>
        /// A null type argument means keep the current Type, so calling Copy() with no arguments
        /// gives a fresh node with the same children; the operator is always reused, and TrackCopy
        /// links the copy to this node through the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclLowerType Copy(SclType type = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclLowerType copy = SclEmit.Instance.CreateLowerType(LowerType, type ?? Type);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Passes each child through the context, possibly replacing it, and creates a new node
        /// from the results; this node itself is not changed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateLowerType(ctx.Apply(LowerType), ctx.Apply(Type));
        }
        #region Factory classes
        /// <summary>
        /// Gives the generic factory machinery its error-node and builder constructors for this
        /// node type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class Factory213 : Factory<SclLowerType, SclLowerType.Builder>
        {
            protected override SclLowerType CreateErrorNode(ref LocationInfo location)
            {
                return new SclLowerType(ref location);
            }
            protected override SclLowerType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclLowerType(text);
            }
            public override SclLowerType.Builder CreateBuilder(SclLowerType node)
            {
                return new SclLowerType.Builder(node);
            }
        }
        #endregion
        #region Serialization classes
        /// <summary>
        /// Exported for composition under ISerializerDelegate, so serialization code can find it by
        /// interface and match it to data by Key.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclLowerType>
        {
            public override long Key { get { return SclLowerType.uniqueKey; } }
            /// <summary>
            /// Writes operator then type; CreateObject must read them in the same order, or the
            /// casts on read would fail or mix the children up.
            /// </summary>
            protected override void WriteChildren(SclLowerType node, SerializerContext ctx)
            {
                ctx.Write(node.LowerType);
                ctx.Write(node.Type);
            }
            protected override SclLowerType CreateObject(SerializerContext ctx)
            {
                return new SclLowerType((SclOperator)ctx.Read(), (SclType)ctx.Read(), 0);
            }
        }
        #endregion
        #region Builder classes
        #region Builders
        /// <summary>
        /// Mutable staging area for a SclLowerType; only the type can be changed, and building
        /// either copies the origin or creates a new node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclLowerType>
        {
            #region Members
            Member<SclType> type;
            #endregion
            /// <summary>
            /// With an origin, the type member starts from the origin's value, so an unchanged
            /// builder rebuilds an equivalent node.
            /// </summary>
            public Builder(SclLowerType origin = null) : base(origin)
            {
                if (origin != null)
                {
                    type.Value = origin.Type;
                }
            }
            public override int TypeId
            {
                get
                {
                    return SclConstants.LowerType;
                }
            }
            #region Properties
            public SclType Type
            {
                get
                {
                    return type.Value;
                }
                set
                {
                    // Rejects null at once, so a missing type cannot be set explicitly and can
                    // only come from never setting it.
                    type.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Type value can't be null."), this);
                }
            }
            #endregion
            #region Methods
            /// <summary>
            /// Returns a nested builder for the type child made through the given factory; the work
            /// is done by GetBuilder through a ref to the type member, so later edits to that
            /// nested builder feed into this builder.
            /// </summary>
            public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where
                TNode : SclType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclType, TNode, TBuilder>(factory, ref type);
            }
            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where
                TNode : SclType
            {
                type.SetBuilder(builder, this);
            }
            /// <summary>
            /// The delegate returns the member by reference, so the proxy reads and writes this
            /// builder's own storage rather than a copy.
            /// </summary>
            public MemberProxy<SclType> GetTypeSlot()
            {
                return CreateMemberProxy<SclLowerType.Builder, SclType>(this, delegate(Builder builder)
                {
                    return ref builder.type;
                });
            }
            #endregion
            /// <summary>
            /// With an origin the result is a copy that keeps the origin's operator; without one a
            /// new node is made from the type and the collected Comments.
            /// </summary>
            protected override SclLowerType BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(type.GetValue(), CopyTrackerToken);
                }
                // A missing required member surfaces as ArgumentNullException from node creation
                // and is turned into the builder's missing-member exception.
                try
                {
                    return SclEmit.Instance.LowerType(type.GetValue(), Comments);
                }
                catch (System.ArgumentNullException argumentException)
                {
                    throw GetMissingMemberException(argumentException);
                }
            }
        }
        #endregion
        #endregion

    }
    /// <summary>
    /// Node made of an opening brace, a semicolon-separated sequence of refinement statements, and
    /// a closing brace; all three children are required.
    /// </summary>
    public class SclRefinement : SclCompound
    {
        public const string NodeName = "Refinement";
        public readonly SclPunctuator Lbrace;
        /// <summary>
        /// Separated sequence: refinement statements with semicolon tokens between them; the
        /// sequence object itself must not be null.
        /// </summary>
        public readonly Sequence<SclRefineStat, SclSemi> RefineStats;
        public readonly SclPunctuator Rbrace;
        #region Sindings
        /// <summary>
        /// Fixed key that ties serialized data to this node kind; the serializer below returns it
        /// as its Key.
        /// </summary>
        private const long uniqueKey = 637666262659847564L;
        #endregion
        #region Common
        #region Constructors
        /// <summary>
        /// Validation runs in the argument list of the chained constructor, so a null child throws
        /// before the base constructor runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclRefinement(SclPunctuator lbrace, Sequence<SclRefineStat, SclSemi> refineStats, SclPunctuator rbrace) : this(MemberValidation(lbrace, refineStats, rbrace) ? lbrace : null, refineStats, rbrace, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPunctuator lbrace, Sequence<SclRefineStat, SclSemi> refineStats, SclPunctuator rbrace)
        {
            // Checked in order Lbrace, RefineStats, Rbrace; only the first null one is reported,
            // e.g. both braces null reports "Lbrace".
            string argumentName = lbrace == null ? nameof(Lbrace) : refineStats == null ? nameof(RefineStats) : rbrace == null ? nameof(Rbrace) : null;
            return argumentName != null ? throw new System.ArgumentNullException(argumentName, "SclRefinement" + $" must not contain null members.") : true;
        }
        /// <summary>
        /// The unused int only separates this overload's signature; it skips validation and is the
        /// path used when reading serialized data.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclRefinement(SclPunctuator lbrace, Sequence<SclRefineStat, SclSemi> refineStats, SclPunctuator rbrace, int __filler) : base(0)
        {
            Lbrace = lbrace;
            RefineStats = refineStats;
            Rbrace = rbrace;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclRefinement(SclPunctuator lbrace, Sequence<SclRefineStat, SclSemi> refineStats, SclPunctuator rbrace, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lbrace, refineStats, rbrace) ? lbrace : null, refineStats, rbrace)
        {
        }
        /// <summary>
        /// Passes false to the base constructor, which marks this as a normal node rather than an
        /// error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclRefinement(ref LocationInfo locationInfo, SclPunctuator lbrace, Sequence<SclRefineStat, SclSemi> refineStats, SclPunctuator rbrace) : base(ref locationInfo, false)
        {
            Lbrace = lbrace;
            RefineStats = refineStats;
            Rbrace = rbrace;
        }
        /// <summary>
        /// Error-node constructors follow and leave all three children null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclRefinement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclRefinement(Sequence<PlainAtom> text) : base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclRefinement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclRefinement(PlainAtom node) : base(node)
        {
        }
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.Refinement; } }

        #endregion
        /// <summary>
        /// Slot 1 is filled by the sequence itself rather than by slot.Fill, so the sequence
        /// decides how its statements and separators appear in the slot; braces are slots 0 and 2,
        /// and any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lbrace);
                case 1: return RefineStats.Fill(ref slot);
                case 2: return slot.Fill(Rbrace);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        static SclRefinement.Factory214 factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<SclRefinement, SclRefinement.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory214());
            }
        }
        /// <summary>
        /// Only the statement sequence can be swapped; both braces are reused, and a null argument
        /// keeps the current sequence.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclRefinement Copy(Sequence<SclRefineStat, SclSemi> refineStats = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclRefinement copy = SclEmit.Instance.CreateRefinement(Lbrace, refineStats ?? RefineStats, Rbrace);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Each child, including the whole sequence, goes through the context, and a new node is
        /// built from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateRefinement(ctx.Apply(Lbrace), ctx.Apply(RefineStats), ctx.Apply(Rbrace));
        }
        #region Factory classes
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class Factory214 : Factory<SclRefinement, SclRefinement.Builder>
        {
            protected override SclRefinement CreateErrorNode(ref LocationInfo location)
            {
                return new SclRefinement(ref location);
            }
            protected override SclRefinement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclRefinement(text);
            }
            public override SclRefinement.Builder CreateBuilder(SclRefinement node)
            {
                return new SclRefinement.Builder(node);
            }
        }
        #endregion
        #region Serialization classes
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclRefinement>
        {
            public override long Key { get { return SclRefinement.uniqueKey; } }
            /// <summary>
            /// The sequence serializes itself between the two braces, and CreateObject reads it
            /// back with Sequence.Read at the same position.
            /// </summary>
            protected override void WriteChildren(SclRefinement node, SerializerContext ctx)
            {
                ctx.Write(node.Lbrace);
                node.RefineStats.Serialize(ctx);
                ctx.Write(node.Rbrace);
            }
            protected override SclRefinement CreateObject(SerializerContext ctx)
            {
                return new SclRefinement((SclPunctuator)ctx.Read(), Zenletia.Common.AST.Sequence<SclRefineStat, SclSemi>.Read(ctx), (SclPunctuator)ctx.Read(), 0);
            }
        }
        #endregion
        #region Builder classes
        #region Builders
        /// <summary>
        /// Builder for refinements; the statement sequence can be replaced whole or edited through
        /// a sequence builder, and the braces always come from the origin or from node creation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclRefinement>
        {
            #region Members
            Sequence<SclRefineStat, SclSemi> refineStats;
            /// <summary>
            /// Created only on demand; while it is set, building takes its output instead of the
            /// stored sequence.
            /// </summary>
            SequenceBuilder<SclRefineStat, SclSemi> refineStatsBuilder;
            #endregion
            public Builder(SclRefinement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    refineStats = origin.RefineStats;
                }
            }
            public override int TypeId
            {
                get
                {
                    return SclConstants.Refinement;
                }
            }
            #region Properties
            /// <summary>
            /// Created on first access from the current sequence and then cached; a later
            /// RefineStats assignment discards it.
            /// </summary>
            public SequenceBuilder<SclRefineStat, SclSemi> RefineStatsBuilder
            {
                get
                {
                    return refineStatsBuilder ?? (refineStatsBuilder = CreateSequenceBuilder<SclRefineStat, SclSemi>(refineStats));
                }
            }
            public Sequence<SclRefineStat, SclSemi> RefineStats
            {
                get
                {
                    return refineStats;
                }
                // Assigning a sequence marks the builder as modified and drops any sequence
                // builder, so the assigned value wins, e.g. editing RefineStatsBuilder and then
                // setting RefineStats keeps only the assigned sequence.
                set
                {
                    refineStats = value;
                    SetModified();
                    refineStatsBuilder = null;
                }
            }
            #endregion
            /// <summary>
            /// Takes the sequence builder's output when one exists, otherwise the stored sequence;
            /// with an origin the braces are copied from it.
            /// </summary>
            protected override SclRefinement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(refineStatsBuilder?.Build() ?? refineStats, CopyTrackerToken);
                }
                // Without an origin a new node is created from the statements and Comments; a null
                // sequence here raises ArgumentNullException, which is reported as a missing
                // member.
                try
                {
                    return SclEmit.Instance.Refinement(refineStatsBuilder?.Build() ?? refineStats, Comments);
                }
                catch (System.ArgumentNullException argumentException)
                {
                    throw GetMissingMemberException(argumentException);
                }
            }
        }
        #endregion
        #endregion

    }
    /// <summary>
    /// Node made of an opening bracket, a types child, and a closing bracket; all three children
    /// are required.
    /// </summary>
    public class SclTypeArgs : SclCompound
    {
        public const string NodeName = "TypeArgs";
        public readonly SclPunctuator Lbracket;
        public readonly SclTypes Types;
        public readonly SclPunctuator Rbracket;
        #region Sindings
        /// <summary>
        /// Fixed key that ties serialized data to this node kind; the serializer below returns it
        /// as its Key.
        /// </summary>
        private const long uniqueKey = 637636111669249151L;
        #endregion
        #region Common
        /// <summary>
        /// Wraps the types' name in square brackets, e.g. a types child named "Int, String" gives
        /// "[Int, String]".
        /// </summary>
        public override string GetName()
        {
            return "[" + Types.GetName() + "]";
        }
        #region Constructors
        /// <summary>
        /// Validation runs in the argument list of the chained constructor, so a null child throws
        /// before the base constructor runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTypeArgs(SclPunctuator lbracket, SclTypes types, SclPunctuator rbracket) : this(MemberValidation(lbracket, types, rbracket) ? lbracket : null, types, rbracket, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPunctuator lbracket, SclTypes types, SclPunctuator rbracket)
        {
            // Checked in order Lbracket, Types, Rbracket; only the first null one is reported in
            // the exception.
            string argumentName = lbracket == null ? nameof(Lbracket) : types == null ? nameof(Types) : rbracket == null ? nameof(Rbracket) : null;
            return argumentName != null ? throw new System.ArgumentNullException(argumentName, "SclTypeArgs" + $" must not contain null members.") : true;
        }
        /// <summary>
        /// The unused int only separates this overload's signature; it skips validation and is used
        /// when reading serialized data.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTypeArgs(SclPunctuator lbracket, SclTypes types, SclPunctuator rbracket, int __filler) : base(0)
        {
            Lbracket = lbracket;
            Types = types;
            Rbracket = rbracket;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTypeArgs(SclPunctuator lbracket, SclTypes types, SclPunctuator rbracket, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lbracket, types, rbracket) ? lbracket : null, types, rbracket)
        {
        }
        /// <summary>
        /// Passes false to the base constructor, which marks this as a normal node rather than an
        /// error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTypeArgs(ref LocationInfo locationInfo, SclPunctuator lbracket, SclTypes types, SclPunctuator rbracket) : base(ref locationInfo, false)
        {
            Lbracket = lbracket;
            Types = types;
            Rbracket = rbracket;
        }
        /// <summary>
        /// Error-node constructors follow and leave all three children null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTypeArgs(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclTypeArgs(Sequence<PlainAtom> text) : base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclTypeArgs(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclTypeArgs(PlainAtom node) : base(node)
        {
        }
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.TypeArgs; } }

        #endregion
        /// <summary>
        /// Slot 0 is the opening bracket, 1 the types, and 2 the closing bracket; any other index
        /// throws, matching SlotCount of 3.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lbracket);
                case 1: return slot.Fill(Types);
                case 2: return slot.Fill(Rbracket);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        static SclTypeArgs.Factory215 factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<SclTypeArgs, SclTypeArgs.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory215());
            }
        }
        /// <summary>
        /// Only the types child can be swapped; both brackets are reused, and a null argument keeps
        /// the current types.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclTypeArgs Copy(SclTypes types = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclTypeArgs copy = SclEmit.Instance.CreateTypeArgs(Lbracket, types ?? Types, Rbracket);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Each child goes through the context, and a new node is built from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateTypeArgs(ctx.Apply(Lbracket), ctx.Apply(Types), ctx.Apply(Rbracket));
        }
        #region Factory classes
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class Factory215 : Factory<SclTypeArgs, SclTypeArgs.Builder>
        {
            protected override SclTypeArgs CreateErrorNode(ref LocationInfo location)
            {
                return new SclTypeArgs(ref location);
            }
            protected override SclTypeArgs CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclTypeArgs(text);
            }
            public override SclTypeArgs.Builder CreateBuilder(SclTypeArgs node)
            {
                return new SclTypeArgs.Builder(node);
            }
        }
        #endregion
        #region Serialization classes
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclTypeArgs>
        {
            public override long Key { get { return SclTypeArgs.uniqueKey; } }
            /// <summary>
            /// Write order is bracket, types, bracket; CreateObject casts the three reads in that
            /// same order.
            /// </summary>
            protected override void WriteChildren(SclTypeArgs node, SerializerContext ctx)
            {
                ctx.Write(node.Lbracket);
                ctx.Write(node.Types);
                ctx.Write(node.Rbracket);
            }
            protected override SclTypeArgs CreateObject(SerializerContext ctx)
            {
                return new SclTypeArgs((SclPunctuator)ctx.Read(), (SclTypes)ctx.Read(), (SclPunctuator)ctx.Read(), 0);
            }
        }
        #endregion
        #region Builder classes
        #region Builders
        /// <summary>
        /// Builder for type arguments; the types child can be set directly or edited through a
        /// nested builder, and the brackets come from the origin or from node creation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclTypeArgs>
        {
            #region Members
            Member<SclTypes> types;
            #endregion
            /// <summary>
            /// With an origin, the types member starts from the origin's value.
            /// </summary>
            public Builder(SclTypeArgs origin = null) : base(origin)
            {
                if (origin != null)
                {
                    types.Value = origin.Types;
                }
            }
            public override int TypeId
            {
                get
                {
                    return SclConstants.TypeArgs;
                }
            }
            #region Properties
            public SclTypes Types
            {
                get
                {
                    return types.Value;
                }
                set
                {
                    // Null is rejected at once, so a missing types child can only come from never
                    // setting one.
                    types.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Types value can't be null."), this);
                }
            }
            #endregion
            #region Methods
            /// <summary>
            /// Returns a nested builder for the types child made through the given factory;
            /// GetBuilder works on a ref to the member, so this builder sees the nested builder's
            /// edits.
            /// </summary>
            public TBuilder GetTypesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where
                TNode : SclTypes where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclTypes, TNode, TBuilder>(factory, ref types);
            }
            /// <summary>
            /// Shortcut that uses the types node's own factory, giving its standard builder.
            /// </summary>
            public SclTypes.Builder GetTypesBuilder()
            {
                return GetTypesBuilder<SclTypes, SclTypes.Builder>(SclTypes.Factory);
            }
            public void SetTypesBuilder<TNode>(IAstBuilder<TNode> builder) where
                TNode : SclTypes
            {
                types.SetBuilder(builder, this);
            }
            /// <summary>
            /// The ref-returning delegate gives the proxy direct access to this builder's types
            /// member.
            /// </summary>
            public MemberProxy<SclTypes> GetTypesSlot()
            {
                return CreateMemberProxy<SclTypeArgs.Builder, SclTypes>(this, delegate(Builder builder)
                {
                    return ref builder.types;
                });
            }
            #endregion
            /// <summary>
            /// Uses the nested builder's output when one exists, otherwise the stored value; with
            /// an origin the brackets are copied from it.
            /// </summary>
            protected override SclTypeArgs BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(types.Builder?.Build() ?? types.Value, CopyTrackerToken);
                }
                // Without an origin a new node is created from the types and Comments; a missing
                // types child raises ArgumentNullException, which is turned into a missing-member
                // exception.
                try
                {
                    return SclEmit.Instance.TypeArgs(types.Builder?.Build() ?? types.Value, Comments);
                }
                catch (System.ArgumentNullException argumentException)
                {
                    throw GetMissingMemberException(argumentException);
                }
            }
        }
        #endregion
        #endregion

    }
}
