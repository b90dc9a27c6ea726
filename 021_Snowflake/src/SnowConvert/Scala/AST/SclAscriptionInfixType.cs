/*
 * Defines two Scala AST node types for type ascriptions. One holds a colon and an infix type; the
 * other holds a colon, an underscore punctuator and a multiply operator. Each node checks its
 * members for null when built through its internal constructors, exposes its children by slot
 * index, and rebuilds itself through SclEmit when copied or replaced. An exported serializer
 * writes and reads the children in slot order, keyed by a fixed long. A nested Builder either
 * edits a copy of an existing node or creates a new one; error nodes come from a private factory,
 * either from a location or from a text sequence.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Reflection.Metadata;

namespace Snowflake.SnowConvert.Scala.AST
{    
    /// <summary>
    /// Ascription node made of an inherited Colon (slot 0) and an InfixType (slot 1).
    /// </summary>
    public class SclAscriptionInfixType : SclAscription
    {        
        /// <summary>
        /// Second child; it stays null on error nodes built from a location or text, since those
        /// constructors never assign it.
        /// </summary>
        public readonly SclInfixType InfixType;
        /// <summary>
        /// Cache for the Factory property, created on first access.
        /// </summary>
        private static Factory91 factory;

        /// <summary>
        /// Validation runs inside the constructor-initializer argument, so a null member throws
        /// before any base constructor runs. MemberValidation either throws or returns true, so the
        /// conditional always passes colon through. The trailing 0 selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclAscriptionInfixType(SclPunctuator colon, SclInfixType infixType) : this(MemberValidation(colon, infixType) ? (colon) : (null), infixType, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPunctuator colon, SclInfixType infixType)
        {
            // Only the first null member is reported, with Colon checked before InfixType; if both
            // are null, the parameter name is "Colon".
            string nullArgument = colon is null ? "Colon" : (infixType is null ? "InfixType" : (null));
            if (nullArgument is not null) { throw new ArgumentNullException(nullArgument, "SclAscriptionInfixType must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The unused int tells this overload apart from the internal one with the same node
        /// parameters. It skips validation, and the serializer uses it to rebuild nodes from stored
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAscriptionInfixType(SclPunctuator colon, SclInfixType infixType, int __filler) : base(colon, 0)
        {
            this.InfixType = infixType;
        }

        public const string NodeName = "AscriptionInfixType";

        /// <summary>
        /// Location-aware counterpart of the validating constructor; the arguments are reordered to
        /// reach the protected (location, colon, infixType) overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclAscriptionInfixType(SclPunctuator colon, SclInfixType infixType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(colon, infixType) ? (colon) : (null), infixType)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclAscriptionInfixType(ref LocationInfo locationInfo, SclPunctuator colon, SclInfixType infixType) : base(ref locationInfo, colon)
        {
            this.InfixType = infixType;
        }

        /// <summary>
        /// Leaves InfixType unassigned and passes the error flag on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAscriptionInfixType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by Factory91 to build an error node from a run of raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclAscriptionInfixType(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Used by Factory91 to build an error node at a location; the error flag is always true
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclAscriptionInfixType(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclAscriptionInfixType(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SclConstants.AscriptionInfixType;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // This slot order (Colon, then InfixType) matches SlotCount and the serializer's write
            // order.
            if (index == 0) { return slot.Fill(Colon); }
            if (index == 1) { return slot.Fill(InfixType); }
            // Any index other than 0 or 1 throws, so callers must stay below SlotCount.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        #region Factory
        [ExcludeFromCodeCoverage]
        public static Factory<SclAscriptionInfixType, Builder> Factory
        {
            get
            {
                // Assigns the cache on the first call and returns the same instance afterwards.
                return SclAscriptionInfixType.factory ?? (SclAscriptionInfixType.factory = new Factory91());
            }
        }
        #endregion

        #region Copy
        [ExcludeFromCodeCoverage]
        protected override SclAscription CopyAscription(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Lets copies made through the SclAscription base reach the typed Copy, with no infix
            // type given, so the current one is kept.
            return this.Copy(trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SclAscriptionInfixType Copy(SclInfixType infixType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null infixType means "keep this node's InfixType", so Copy cannot clear it. The
            // Colon is always reused.
            var copy = SclEmit.Instance.CreateAscriptionInfixType(this.Colon, infixType ?? this.InfixType);
            // Links the copy to this node through the token source, which may be null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each child through the replacer context in slot order and emits a new node
            // from the results.
            return SclEmit.Instance.CreateAscriptionInfixType(ctx.Apply<SclPunctuator>(Colon), ctx.Apply<SclInfixType>(InfixType));
        }

        #endregion

        #region CreateBuilder
        [ExcludeFromCodeCoverage]
        private class Factory91 : Factory<SclAscriptionInfixType, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads map onto the error constructors that leave InfixType
            /// null.
            /// </summary>
            protected override SclAscriptionInfixType CreateErrorNode(ref LocationInfo location)
            {
                return new SclAscriptionInfixType(ref location);
            }

            protected override SclAscriptionInfixType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclAscriptionInfixType(text);
            }

            public override Builder CreateBuilder(SclAscriptionInfixType node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serialization
        #pragma warning disable CS1591
        /// <summary>
        /// Returned by the serializer's Key property to identify this node type.
        /// </summary>
        static private readonly long uniqueKey = 637679103424234208L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclAscriptionInfixType>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject: colon first, then infix
            /// type.
            /// </summary>
            protected override void WriteChildren(SclAscriptionInfixType node, SerializerContext ctx)
            {
                ctx.Write<SclPunctuator>(node.Colon);
                ctx.Write<SclInfixType> (node.InfixType);
            }

            protected override SclAscriptionInfixType CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the two reads consume the children in
                // the order they were written. The filler overload skips the null check.
                return new SclAscriptionInfixType((SclPunctuator)ctx.Read(), (SclInfixType)ctx.Read(), 0);
            }
        }
        #pragma warning restore CS1591
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclAscriptionInfixType>
        {			
            /// <summary>
            /// Holds either a finished SclInfixType value or a nested builder for one.
            /// </summary>
            private BaseBuilder.Member<SclInfixType> infixType;

            public Builder(SclAscriptionInfixType origin = null) : base(origin)
            {
                // Starts from the origin's infix type, so an edit-in-place build only needs to
                // change what differs.
                if (origin is not null)
                {
                    this.infixType.Value = origin.InfixType;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SclConstants.AscriptionInfixType;
                }
            }

            public SclInfixType InfixType
            {
                get
                {
                    return infixType.Value;
                }
                set
                {
                    // Null is rejected at once rather than at build time.
                    this.infixType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "InfixType value can't be null."), this);
                }
            }

            public TBuilder GetInfixTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclInfixType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Delegates to the shared GetBuilder and passes the member by reference, so a
                // builder created there is stored in this builder's own slot.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclInfixType, TNode, TBuilder>(factory, ref this.infixType);
            }

            public SclInfixType.Builder GetInfixTypeBuilder()
            {
                // Uses the SclInfixType factory's default builder type.
                return this.GetInfixTypeBuilder<SclInfixType, SclInfixType.Builder>(SclInfixType.Factory);
            }

            public void SetInfixTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclInfixType
            {
                this.infixType.SetBuilder<SclInfixType>(builder, this);
            }

            public MemberProxy<SclInfixType> GetInfixTypeSlot()
            {
                // The ref-returning lambda makes the proxy read and write this builder's field
                // itself rather than a copy.
                return BaseBuilder.CreateMemberProxy<Builder, SclInfixType>(this, builder => ref builder.infixType);
            }

            protected override SclAscriptionInfixType BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's colon. If the
                // member value is null, Copy falls back to the origin's InfixType.
                if (Origin is not null)
                {
                    return Origin.Copy(infixType.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the emitter is given only the infix type and the
                    // comments. A null member shows up as an ArgumentNullException, which is
                    // turned into a missing-member exception.
                    return SclEmit.Instance.AscriptionInfixType( infixType.GetValue(), Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Ascription node with three fixed children: the inherited Colon, then Underscore and
    /// Multiply.
    /// </summary>
    public class SclAscriptionUnderscoreAsterisk : SclAscription
    {        
        public readonly SclPunctuator Underscore;
        public readonly SclOperator Multiply;
        /// <summary>
        /// Cache for this class's Factory property, created on first access.
        /// </summary>
        private static Factory92 factory;

        /// <summary>
        /// Same validate-then-chain pattern as in the infix-type node, with three members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclAscriptionUnderscoreAsterisk(SclPunctuator colon, SclPunctuator underscore, SclOperator multiply) : this(MemberValidation(colon, underscore, multiply) ? (colon) : (null), underscore, multiply, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPunctuator colon, SclPunctuator underscore, SclOperator multiply)
        {
            // Checks Colon, then Underscore, then Multiply, and reports only the first null; if
            // only Multiply is null, the name is "Multiply".
            string nullArgument = colon is null ? "Colon" : (underscore is null ? "Underscore" : (multiply is null ? "Multiply" : (null)));
            if (nullArgument is not null) { throw new ArgumentNullException(nullArgument, "SclAscriptionUnderscoreAsterisk must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Unvalidated overload, used by the serializer and by the validating constructor after its
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAscriptionUnderscoreAsterisk(SclPunctuator colon, SclPunctuator underscore, SclOperator multiply, int __filler) : base(colon, 0)
        {
            this.Underscore = underscore;
            this.Multiply = multiply;
        }

        public const string NodeName = "AscriptionUnderscoreAsterisk";

        [ExcludeFromCodeCoverage]
        internal SclAscriptionUnderscoreAsterisk(SclPunctuator colon, SclPunctuator underscore, SclOperator multiply, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(colon, underscore, multiply) ? (colon) : (null), underscore, multiply)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclAscriptionUnderscoreAsterisk(ref LocationInfo locationInfo, SclPunctuator colon, SclPunctuator underscore, SclOperator multiply) : base(ref locationInfo, colon)
        {
            this.Underscore = underscore;
            this.Multiply = multiply;
        }

        /// <summary>
        /// Error-node constructors leave Underscore and Multiply unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAscriptionUnderscoreAsterisk(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclAscriptionUnderscoreAsterisk(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclAscriptionUnderscoreAsterisk(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclAscriptionUnderscoreAsterisk(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SclConstants.AscriptionUnderscoreAsterisk;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots 0 to 2 follow the order Colon, Underscore, Multiply, which matches SlotCount
            // of 3 and the serializer.
            if (index == 0) { return slot.Fill(Colon); }
            if (index == 1) { return slot.Fill(Underscore); }
            if (index == 2) { return slot.Fill(Multiply); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        #region Factory
        [ExcludeFromCodeCoverage]
        public static Factory<SclAscriptionUnderscoreAsterisk, Builder> Factory
        {
            get
            {
                // Same lazy factory caching as in the infix-type node.
                return SclAscriptionUnderscoreAsterisk.factory ?? (SclAscriptionUnderscoreAsterisk.factory = new Factory92());
            }
        }
        #endregion

        #region Copy
        [ExcludeFromCodeCoverage]
        protected override SclAscription CopyAscription(ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SclAscriptionUnderscoreAsterisk Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // No member can be overridden here, so every copy reuses all three children.
            var copy = SclEmit.Instance.CreateAscriptionUnderscoreAsterisk(this.Colon,this.Underscore,this.Multiply);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the three children goes through the replacer context in slot order.
            return SclEmit.Instance.CreateAscriptionUnderscoreAsterisk(ctx.Apply<SclPunctuator>(Colon), ctx.Apply<SclPunctuator>(Underscore), ctx.Apply<SclOperator>(Multiply));
        }

        #endregion

        #region CreateBuilder
        [ExcludeFromCodeCoverage]
        private class Factory92 : Factory<SclAscriptionUnderscoreAsterisk, Builder>
        {
            protected override SclAscriptionUnderscoreAsterisk CreateErrorNode(ref LocationInfo location)
            {
                return new SclAscriptionUnderscoreAsterisk(ref location);
            }

            protected override SclAscriptionUnderscoreAsterisk CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclAscriptionUnderscoreAsterisk(text);
            }

            public override Builder CreateBuilder(SclAscriptionUnderscoreAsterisk node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serialization
        #pragma warning disable CS1591
        /// <summary>
        /// Serializer key for this node type; it differs from the infix-type node's key.
        /// </summary>
        static private readonly long uniqueKey = 637679103424244211L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclAscriptionUnderscoreAsterisk>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The three writes must keep the same order as the three reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(SclAscriptionUnderscoreAsterisk node, SerializerContext ctx)
            {
                ctx.Write<SclPunctuator>(node.Colon);
                ctx.Write<SclPunctuator>(node.Underscore);
                ctx.Write<SclOperator> (node.Multiply);
            }

            protected override SclAscriptionUnderscoreAsterisk CreateObject(SerializerContext ctx)
            {
                // Reads come back left to right as Colon, Underscore, Multiply, into the
                // unvalidated constructor.
                return new SclAscriptionUnderscoreAsterisk((SclPunctuator)ctx.Read(), (SclPunctuator)ctx.Read(), (SclOperator)ctx.Read(), 0);
            }
        }
        #pragma warning restore CS1591
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclAscriptionUnderscoreAsterisk>
        {			
            /// <summary>
            /// This builder tracks no members of its own; only the origin and the inherited state
            /// feed the build.
            /// </summary>
            public Builder(SclAscriptionUnderscoreAsterisk origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return SclConstants.AscriptionUnderscoreAsterisk;
                }
            }

            protected override SclAscriptionUnderscoreAsterisk BuildImpl()
            {
                if (Origin is not null)
                {
                    // With an origin, the build is a plain copy carrying the builder's tracker
                    // token.
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the comments reach the emitter, which supplies the
                    // node's children itself.
                    return SclEmit.Instance.AscriptionUnderscoreAsterisk( Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
        #endregion
    }
}
