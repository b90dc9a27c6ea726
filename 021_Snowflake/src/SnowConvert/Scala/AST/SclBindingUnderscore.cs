/*
 * Defines the syntax-tree node for a binding made of an underscore punctuator and an optional
 * colon type, with the code that creates, walks, copies, rebuilds and serializes it. The internal
 * constructors run MemberValidation inside their constructor initializers, so a null underscore
 * throws before any field is set. The filler constructor skips that check and is the one the
 * serializer uses when reading. GetSlot, WriteChildren and CreateObject all handle the children in
 * the same order: underscore first, then colon type. The nested Builder stores only the colon
 * type, and builds either through Copy on an origin node, which reuses the origin's underscore, or
 * through SclEmit for a new node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.AST {
    public class SclBindingUnderscore : SclBinding {
        /// <summary>
        /// The underscore child, and the text GetName returns. The error, wildcard and atom-wrapper
        /// constructors leave it unset.
        /// </summary>
        public readonly SclPunctuator Underscore;

        public const string NodeName = "BindingUnderscore";

        /// <summary>
        /// Holds the shared factory after the Factory getter first creates it; it stays null until
        /// then.
        /// </summary>
        static SclBindingUnderscore.Factory5 factory;

        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        const long uniqueKey = 637660196980170908L;

        /// <summary>
        /// Returns the underscore's text alone; the colon type plays no part in the name.
        /// </summary>
        public override string GetName() {
            return Underscore.Text;
        }

        ///<summary>Initializes a new instance of the <see cref="BindingUnderscore"/> class.</summary>
        [ExcludeFromCodeCoverage]
        internal SclBindingUnderscore(SclPunctuator underscore, Option<SclColonType> colonType) : 
                this((SclBindingUnderscore.MemberValidation(underscore) ? underscore : null), colonType, 0) {
        }

        /// <summary>
        /// Either returns true or throws, so the ternary that calls it in a constructor initializer
        /// always passes the argument through unchanged. A statement cannot run before this(...),
        /// which is why the check sits inside the argument expression. For example, a null
        /// underscore throws ArgumentNullException with the parameter name "Underscore".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPunctuator underscore) {
            // Holds the name of the missing member, or null when the underscore is present.
            string text = (object.Equals(underscore, null) ? "Underscore" : null);
            if ((text != null)) {
                throw new ArgumentNullException(text, "SclBindingUnderscore must not contain null members.");
            }
            return true;
        }

        /// <summary>Initializes a new instance of the <see cref="BindingUnderscore"/> class.</summary>
        [ExcludeFromCodeCoverage]
        protected SclBindingUnderscore(SclPunctuator underscore, Option<SclColonType> colonType, int __filler) : 
                base(colonType, 0) {
            // Runs without validation; Serializer.CreateObject reaches this constructor directly.
            this.Underscore = underscore;
        }

        /// <summary>Initializes a new instance of the <see cref="BindingUnderscore"/> class.</summary>
        [ExcludeFromCodeCoverage]
        internal SclBindingUnderscore(SclPunctuator underscore, Option<SclColonType> colonType, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (SclBindingUnderscore.MemberValidation(underscore) ? underscore : null), colonType) {
        }

        /// <summary>Initializes a new instance of the <see cref="BindingUnderscore"/> class.</summary>
        [ExcludeFromCodeCoverage]
        protected SclBindingUnderscore(ref LocationInfo locationInfo, SclPunctuator underscore, Option<SclColonType> colonType) : 
                base(ref locationInfo, colonType) {
            // Stores the same member as the filler constructor, but passes the location info to
            // the base.
            this.Underscore = underscore;
        }

        /// <summary>Initializes a new instance of the <see cref="BindingUnderscore"/> class.</summary>
        [ExcludeFromCodeCoverage]
        protected SclBindingUnderscore(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingUnderscore"/>
        /// class as a wildcard node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclBindingUnderscore(Sequence<PlainAtom> text) : 
                base(text) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingUnderscore"/>
        /// class as a wildcard node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclBindingUnderscore(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingUnderscore"/>
        /// class as a wrapper for an Atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclBindingUnderscore(PlainAtom node) : 
                base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return SclConstants.BindingUnderscore;
            }
        }

        /// <summary>
        /// Exposes the children by position: 0 is the underscore and 1 is the colon type, filled
        /// through the Option. Any other index throws, so callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if ((index == 0)) {
                return slot.Fill(this.Underscore);
            }
            if ((index == 1)) {
                return this.ColonType.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Has to match the number of indexes GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 2;
            }
        }

        /// <summary>
        /// Creates the Factory5 instance on first access and returns that same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclBindingUnderscore, SclBindingUnderscore.Builder> Factory {
            get {
                if (object.Equals(SclBindingUnderscore.factory, null)) {
                    SclBindingUnderscore.factory = new SclBindingUnderscore.Factory5();
                }
                return SclBindingUnderscore.factory;
            }
        }

        /// <summary>
        /// Sends the base class's copy request to Copy, so both paths build the new node the same
        /// way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SclBinding CopyBinding(Option<SclColonType>? colonType, ICopyTrackerTokenSource trackerTokenSource) {
            return this.Copy(colonType, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SclBindingUnderscore Copy(Option<SclColonType>? colonType = default, ICopyTrackerTokenSource trackerTokenSource = default) {
            // A null colonType (the default) keeps the current ColonType. Any supplied Option,
            // even an empty one, replaces it. The underscore is always carried over unchanged.
            SclBindingUnderscore compound = SclEmit.Instance.CreateBindingUnderscore(this.Underscore, (colonType.HasValue ? colonType.Value : this.ColonType));
            // Links the new node to this one through the tracker token source before it is
            // returned.
            this.TrackCopy(compound, trackerTokenSource);
            return compound;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the context to each child in turn and emits a new node from the results.
            return SclEmit.Instance.CreateBindingUnderscore(ctx.Apply<SclPunctuator>(this.Underscore), ctx.Apply<SclColonType>(this.ColonType));
        }

        /// <summary>Factory for BindingUnderscore.</summary>
        [ExcludeFromCodeCoverage]
        class Factory5 : Factory<SclBindingUnderscore, SclBindingUnderscore.Builder> {

            /// <summary>
            /// Error nodes built here carry only location info, so Underscore stays null.
            /// </summary>
            protected override SclBindingUnderscore CreateErrorNode(ref LocationInfo location) {
                return new SclBindingUnderscore(ref location);
            }

            protected override SclBindingUnderscore CreateErrorNode(Sequence<PlainAtom> text) {
                return new SclBindingUnderscore(text);
            }

            public override SclBindingUnderscore.Builder CreateBuilder(SclBindingUnderscore node) {
                return new SclBindingUnderscore.Builder(node);
            }
        }

        /// <summary>Serializes BindingUnderscore objects.</summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclBindingUnderscore> {
            public override long Key {
                get {
                    return SclBindingUnderscore.uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SclBindingUnderscore node, SerializerContext ctx) {
                ctx.Write(node.Underscore);
                node.ColonType.Serialize(ctx);
            }

            protected override SclBindingUnderscore CreateObject(SerializerContext ctx) {
                // Reads the underscore, then the Option, and uses the filler constructor, so no
                // null check runs here.
                return new SclBindingUnderscore(((SclPunctuator)(ctx.Read())), Option<SclColonType>.Read(ctx), 0);
            }
        }

        /// <summary>Builder for BindingUnderscore nodes.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclBindingUnderscore> {
            /// <summary>
            /// The only member the builder tracks; it may hold a value or a nested builder.
            /// </summary>
            BaseBuilder.Member<SclColonType> colonType;

            /// <summary>Initializes a new instance of the Builder class.</summary>
            public Builder(SclBindingUnderscore origin = null) : 
                    base(origin) {
                if (!object.Equals(origin, null)) {
                    // Copies the colon type only when the origin has one; otherwise the member
                    // keeps its default.
                    if (origin.ColonType.HasValue) {
                        this.colonType.Value = origin.ColonType.Value;
                    }
                }
            }

            public override int TypeId {
                get {
                    return SclConstants.BindingUnderscore;
                }
            }

            /// <summary>ColonType member.</summary>
            public SclColonType ColonType {
                get {
                    return this.colonType.Value;
                }
                set {
                    this.colonType.SetValue(value, this);
                }
            }

            /// <summary>ColonType builder member access.</summary>
            public TBuilder GetColonTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclColonType where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Returns a builder for the colon type, created through the given factory and kept
                // in the colonType member.
                return ((BaseBuilder.IBaseBuilder)(this)).GetBuilder<SclColonType, TNode, TBuilder>(factory, ref this.colonType);
            }

            /// <summary>ColonType builder member access.</summary>
            public void SetColonTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclColonType {
                this.colonType.SetBuilder(builder, this);
            }

            /// <summary>Returns the Slot of ColonType member using the given
            /// builder.</summary>
            public MemberProxy<SclColonType> GetColonTypeSlot() {
                // Gives a proxy that reads and writes the colonType member by reference.
                return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.colonType);
            }

            /// <summary>Builds the node.</summary>
            protected override SclBindingUnderscore BuildImpl() {
                if (!object.Equals(this.Origin, null)) {
                    // A nested builder takes precedence over a stored value, and its result
                    // replaces the origin's colon type in the copy.
                    return this.Origin.Copy(this.colonType.Builder?.Build() ?? this.colonType.Value, this.CopyTrackerToken);
                }
                else {
                    try {
                        // Without an origin, only the colon type and comments are passed to
                        // SclEmit.
                        return SclEmit.Instance.BindingUnderscore((this.colonType.Builder?.Build() ?? this.colonType.Value), this.Comments);
                    }
                    catch (ArgumentNullException e) {
                        // Converts a missing-argument error into the builder's missing-member
                        // exception.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
