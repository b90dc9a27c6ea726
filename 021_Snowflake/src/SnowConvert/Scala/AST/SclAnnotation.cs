/*
 * Defines the immutable syntax-tree node for an annotation: an At punctuator, a simple type and a
 * sequence of argument expression lists. Nodes come from validating constructors that reject null
 * members, or from error constructors that leave the members unset and flag the node. The slot
 * overrides expose the three children by index to the generic tree code. Copy and Replace rebuild
 * the node through SclEmit, and the nested Serializer writes and reads the children in one fixed
 * order. The nested Builder holds editable SimpleType and ArgumentExprs values and makes a new
 * node from them in BuildImpl.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    #region Nodes

    ///
    /// <remarks type="class">
    /// Slots:
    /// <list type="number">
    /// <item>
    /// <term><c>SclPunctuator</c> <description>At</description></term>
    /// </item>
    /// <item>
    /// <term><c>SclSimpleType</c> <description>SimpleType</description></term>
    /// </item>
    /// <item>
    /// <term><c><see cref="Sequence{T}"/> where T : SclArgumentExprs</c> <description>ArgumentExprs</description></term>
    /// </item>
    /// </list>
    /// </remarks>
    public class  SclAnnotation : SclCompound {
        #region Public members

        /// <summary>
        /// Read-only children; they stay null on nodes made by the error constructors.
        /// </summary>
        public readonly SclPunctuator At;
        public readonly SclSimpleType SimpleType;
        public readonly Sequence<SclArgumentExprs> ArgumentExprs;
        public new const string NodeName = "Annotation";

        /// <summary>
        /// Created on first access to Factory and reused after that.
        /// </summary>
        private static new Factory17 factory;

        #endregion

        #region Constructor and validation

        // Main constructor
        [ExcludeFromCodeCoverage]
        internal SclAnnotation (SclPunctuator At, SclSimpleType SimpleType, Sequence<SclArgumentExprs> ArgumentExprs) : this(MemberValidation(@At, @SimpleType, @ArgumentExprs) ? @At : null, @SimpleType, @ArgumentExprs, 0) {
        }

        /// <summary>Validates the consistency of the specified member values.</summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPunctuator @At, SclSimpleType @SimpleType, Sequence<SclArgumentExprs> @ArgumentExprs) {
            // Runs inside the constructor initializer, through `MemberValidation(...) ? At :
            // null`, so the check happens before the chained constructor assigns any field. It
            // reports the first null member in the order At, SimpleType, ArgumentExprs; for
            // example, a null SimpleType and a null ArgumentExprs give an exception naming only
            // SimpleType.
            string message = (@At == null) ? "At" : (@SimpleType == null) ? "SimpleType" : (@ArgumentExprs == null) ? "ArgumentExprs" : null;
            if (message != null) { throw new ArgumentNullException(message, "SclAnnotation must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Takes the members without checking them; the unused int only gives this overload its own
        /// signature. The serializer calls it directly, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAnnotation(SclPunctuator @At, SclSimpleType @SimpleType, Sequence<SclArgumentExprs> @ArgumentExprs, int __filler) : base(0) {
            this.At = @At;
            this.SimpleType = @SimpleType;
            this.ArgumentExprs = @ArgumentExprs;
        }

        #region Located constructors

        /// <summary>
        /// Validates with the same initializer trick, then passes the source location to the base
        /// with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclAnnotation (SclPunctuator @At, SclSimpleType @SimpleType, Sequence<SclArgumentExprs> @ArgumentExprs, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@At, @SimpleType, @ArgumentExprs) ? @At : null, @SimpleType, @ArgumentExprs) {
        }

        [ExcludeFromCodeCoverage]
        protected SclAnnotation (ref LocationInfo locationInfo, SclPunctuator @At, SclSimpleType @SimpleType, Sequence<SclArgumentExprs> @ArgumentExprs) : base (ref locationInfo, false) {
            this.At = @At;
            this.SimpleType = @SimpleType;
            this.ArgumentExprs = @ArgumentExprs;
        }

        /// <summary>
        /// Sets only the location and error flag, so all three members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAnnotation (ref LocationInfo locationInfo, bool isError) :
            base (ref locationInfo, isError) {
        }

        #endregion

        /// <summary>
        /// Error node built from raw text, used by Factory17.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclAnnotation (Sequence<PlainAtom> text) : base (text) {
        }

        /// <summary>
        /// Passes isError true, so the node is flagged as an error and carries only a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclAnnotation (ref LocationInfo locationInfo) : base (ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected SclAnnotation (PlainAtom node) : base (node) {
        }

        #endregion

        #region AST overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.Annotation; } }

        /// <summary>
        /// Slot 0 is At, 1 is SimpleType and 2 is the argument sequence; these cases must stay in
        /// step with SlotCount, which is 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected  override int GetSlot (int index, ref Slot slot) {
            switch (index) {
            case 0: return slot.Fill (At);
            case 1: return slot.Fill (SimpleType);
            // The sequence fills the slot itself because it holds a list of nodes rather than one
            // child.
            case 2: return ArgumentExprs.Fill (ref slot);
            default: throw new ArgumentException ("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion

        #region Factory methods

        [ExcludeFromCodeCoverage]
        public static new Factory<SclAnnotation, Builder> Factory {
            get { return factory ?? (factory = new Factory17()); }
        }

        /// <summary>
        /// Keeps this node's At and uses each argument only when it is non-null, so passing null
        /// keeps the current value and a member can't be cleared this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclAnnotation Copy (SclSimpleType simpleType = null, Sequence<SclArgumentExprs> argumentExprs = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var _result = SclEmit.Instance.CreateAnnotation (At, simpleType ?? this.SimpleType, argumentExprs ?? this.ArgumentExprs);
            TrackCopy (_result, trackerTokenSource);
            return _result;
        }

        [ExcludeFromCodeCoverage]
        protected override SclCompound Replace(ReplacerContext ctx) {
            // Unlike Copy, passes At through the replacer as well, so any of the three children
            // can be substituted.
            return SclEmit.Instance.CreateAnnotation (ctx.Apply (this.At), ctx.Apply (this.SimpleType), ctx.Apply (this.ArgumentExprs));
        }

        [ExcludeFromCodeCoverage]
        private class Factory17 : Zenletia.Common.AST.Factory<SclAnnotation, Builder> {
            protected override SclAnnotation CreateErrorNode (ref LocationInfo location) {
                return new SclAnnotation (ref location);
            }

            protected override SclAnnotation CreateErrorNode (Sequence<PlainAtom> text) {
                return new SclAnnotation (text);
            }

            public override Builder CreateBuilder (SclAnnotation node) {
                return new Builder (node);
            }

            #region Parameterless constructor

            [ExcludeFromCodeCoverage]
            public Factory17 () { }

            #endregion
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export (typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclAnnotation> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order At, SimpleType, ArgumentExprs must match the read order in
            /// CreateObject, or the casts there get the wrong children.
            /// </summary>
            protected override void WriteChildren (SclAnnotation node, SerializerContext ctx) {
                ctx.Write (node.At);
                ctx.Write (node.SimpleType);
                node.ArgumentExprs.Serialize (ctx);
            }

           protected override SclAnnotation CreateObject (SerializerContext ctx) {
                return new SclAnnotation ((SclPunctuator) ctx.Read (), (SclSimpleType) ctx.Read (), Sequence<SclArgumentExprs>.Read (ctx), 0);
            }

            #region Parameterless constructor

            [ExcludeFromCodeCoverage]
            public Serializer () { }

            #endregion
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclAnnotation> {
            /// <summary>
            /// Seeds the builder from an existing node; At has no builder member and is taken from
            /// the origin in BuildImpl.
            /// </summary>
            public Builder (SclAnnotation origin = null) : base (origin) { if (origin != null) { simpleType.Value = origin.SimpleType; argumentExprs = origin.ArgumentExprs; } }

            public override int TypeId { get { return SclConstants.Annotation; } }
            #region Property builders or slots

            #region SimpleType
            private BaseBuilder.Member<SclSimpleType> simpleType;
            public SclSimpleType SimpleType {
                get { return simpleType.Value; }
                // Rejects null when it is assigned instead of waiting for BuildImpl.
                set { simpleType.SetValue (value ?? throw new ArgumentNullException ("value", "SimpleType value can't be null."), this); }
            }

            public TBuilder GetSimpleTypeBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclSimpleType where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclSimpleType, TNode, TBuilder> (factory, ref simpleType);
            }
            public void SetSimpleTypeBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : SclSimpleType {
                simpleType.SetBuilder (builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SclSimpleType> GetSimpleTypeSlot () {
                // Hands out a proxy on the simpleType field itself, reached by ref through the
                // lambda.
                return CreateMemberProxy (this, (builder => ref builder.simpleType));
            }

            #endregion

            #region ArgumentExprs
            private SequenceBuilder<SclArgumentExprs> argumentExprsBuilder;
            public SequenceBuilder<SclArgumentExprs> ArgumentExprsBuilder {
                // Created lazily from whatever argumentExprs holds at first access.
                get { return argumentExprsBuilder ?? (argumentExprsBuilder = CreateSequenceBuilder (argumentExprs)); }
            }
            private Sequence<SclArgumentExprs> argumentExprs;
            public Sequence<SclArgumentExprs> ArgumentExprs {
                get { return argumentExprs; }
                set {
                    argumentExprs = value;
                    SetModified ();
                    // Drops the sequence builder so that BuildImpl uses the newly assigned
                    // sequence rather than contents from an older builder.
                    argumentExprsBuilder = null;
                }
            }

            #endregion

            #endregion

            protected override SclAnnotation BuildImpl () {
                if (Origin != null) {
                    // An edited existing node goes through Copy, which keeps the origin's At and
                    // records the copy with CopyTrackerToken; a pending sequence builder takes
                    // precedence over the raw field.
                    return Origin.Copy (simpleType.GetValue(), (argumentExprsBuilder)?.Build() ?? argumentExprs, CopyTrackerToken);
                } else {
                    try {
                            // A new node gets its members and the builder's comments from
                            // SclEmit.Annotation.
                            return SclEmit.Instance.Annotation (
                                simpleType.GetValue(), (argumentExprsBuilder)?.Build() ?? argumentExprs,
                                this.Comments);
                    }
                    catch (ArgumentNullException ex) {
                        // Turns the null-member error into the builder's missing-member exception.
                        throw GetMissingMemberException (ex);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Returned by Serializer.Key for this node type.
        /// </summary>
        new const  long uniqueKey = 637638394317993643L ;
    }
}
