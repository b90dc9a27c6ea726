/*
 * Defines the immutable syntax-tree node for a parenthesised, comma-separated list of bindings: a
 * left punctuator, a sequence of SclBinding items separated by SclComma, and a right punctuator.
 * Checked constructors reject a null member before any field is set, and error constructors leave
 * the members null and mark the node. Generic tree code reads the three children through GetSlot.
 * Copy and Replace create replacements through SclEmit, and Serializer stores the children in a
 * fixed order. The Builder edits only the bindings sequence and produces a node in BuildImpl.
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
    /// <term><c>SclPunctuator</c> <description>Lpar</description></term>
    /// </item>
    /// <item>
    /// <term><c><see cref="Sequence{T,U}"/> where T : SclBinding, U : SclComma</c> <description>Bindings</description></term>
    /// </item>
    /// <item>
    /// <term><c>SclPunctuator</c> <description>Rpar</description></term>
    /// </item>
    /// </list>
    /// </remarks>
    public class  SclBindings : SclCompound {
        #region Public members

        /// <summary>
        /// Null on error nodes; otherwise set once at construction.
        /// </summary>
        public readonly SclPunctuator Lpar;
        public readonly Sequence<SclBinding,SclComma> Bindings;
        public readonly SclPunctuator Rpar;
        public new const string NodeName = "Bindings";

        /// <summary>
        /// Built the first time Factory is read and cached here.
        /// </summary>
        private static new Factory18 factory;

        #endregion

        #region Constructor and validation

        // Main constructor
        [ExcludeFromCodeCoverage]
        internal SclBindings (SclPunctuator Lpar, Sequence<SclBinding, SclComma> Bindings, SclPunctuator Rpar) : this(MemberValidation(@Lpar, @Bindings, @Rpar) ? @Lpar : null, @Bindings, @Rpar, 0) {
        }

        /// <summary>Validates the consistency of the specified member values.</summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPunctuator @Lpar, Sequence<SclBinding, SclComma> @Bindings, SclPunctuator @Rpar) {
            // Checks Lpar, then Bindings, then Rpar, and names only the first null one; for
            // example, a null Bindings and a null Rpar give an exception naming Bindings. It is
            // called from the constructor initializer so that it fails before the fields are
            // assigned.
            string message = (@Lpar == null) ? "Lpar" : (@Bindings == null) ? nameof(Bindings) : (@Rpar == null) ? "Rpar" : null;
            if (message != null) { throw new ArgumentNullException(message, "SclBindings must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Assigns the members without validation; the int exists only to separate this overload.
        /// CreateObject in the serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclBindings(SclPunctuator @Lpar, Sequence<SclBinding,SclComma> @Bindings, SclPunctuator @Rpar, int __filler) : base(0) {
            this.Lpar = @Lpar;
            this.Bindings = @Bindings;
            this.Rpar = @Rpar;
        }

        #region Located constructors

        /// <summary>
        /// Validates first, then chains to the located constructor, which passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclBindings (SclPunctuator @Lpar, Sequence<SclBinding, SclComma> @Bindings, SclPunctuator @Rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@Lpar, @Bindings, @Rpar) ? @Lpar : null, @Bindings, @Rpar) {
        }

        [ExcludeFromCodeCoverage]
        protected SclBindings (ref LocationInfo locationInfo, SclPunctuator @Lpar, Sequence<SclBinding,SclComma> @Bindings, SclPunctuator @Rpar) : base (ref locationInfo, false) {
            this.Lpar = @Lpar;
            this.Bindings = @Bindings;
            this.Rpar = @Rpar;
        }

        /// <summary>
        /// Location-only form: the punctuators and sequence remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclBindings (ref LocationInfo locationInfo, bool isError) :
            base (ref locationInfo, isError) {
        }

        #endregion

        /// <summary>
        /// Error node made from raw text by Factory18.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclBindings (Sequence<PlainAtom> text) : base (text) {
        }

        /// <summary>
        /// Error node that carries only a location, flagged through isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclBindings (ref LocationInfo locationInfo) : base (ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected SclBindings (PlainAtom node) : base (node) {
        }

        #endregion

        #region AST overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.Bindings; } }

        /// <summary>
        /// Index 0 is Lpar, 1 the bindings and 2 Rpar, matching the SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected  override int GetSlot (int index, ref Slot slot) {
            switch (index) {
            case 0: return slot.Fill (Lpar);
            // The separated sequence fills the slot itself, since it is a list rather than one
            // node.
            case 1: return Bindings.Fill (ref slot);
            case 2: return slot.Fill (Rpar);
            default: throw new ArgumentException ("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion

        #region Factory methods

        [ExcludeFromCodeCoverage]
        public static new Factory<SclBindings, Builder> Factory {
            get { return factory ?? (factory = new Factory18()); }
        }

        /// <summary>
        /// Lpar and Rpar are always reused from this node; a null bindings argument keeps the
        /// current sequence, so Copy can't empty the member to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclBindings Copy (Sequence<SclBinding,SclComma> bindings = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var _result = SclEmit.Instance.CreateBindings (Lpar, bindings ?? this.Bindings, Rpar);
            TrackCopy (_result, trackerTokenSource);
            return _result;
        }

        [ExcludeFromCodeCoverage]
        protected override SclCompound Replace(ReplacerContext ctx) {
            // Every child, including both punctuators, goes through the replacer, unlike Copy.
            return SclEmit.Instance.CreateBindings (ctx.Apply (this.Lpar), ctx.Apply (this.Bindings), ctx.Apply (this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class Factory18 : Zenletia.Common.AST.Factory<SclBindings, Builder> {
            protected override SclBindings CreateErrorNode (ref LocationInfo location) {
                return new SclBindings (ref location);
            }

            protected override SclBindings CreateErrorNode (Sequence<PlainAtom> text) {
                return new SclBindings (text);
            }

            public override Builder CreateBuilder (SclBindings node) {
                return new Builder (node);
            }

            #region Parameterless constructor

            [ExcludeFromCodeCoverage]
            public Factory18 () { }

            #endregion
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export (typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclBindings> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Lpar, Bindings, Rpar is the order CreateObject reads back; both punctuators are read
            /// with the same cast, so swapping writes would not fail but would misplace them.
            /// </summary>
            protected override void WriteChildren (SclBindings node, SerializerContext ctx) {
                ctx.Write (node.Lpar);
                node.Bindings.Serialize (ctx);
                ctx.Write (node.Rpar);
            }

           protected override SclBindings CreateObject (SerializerContext ctx) {
                return new SclBindings ((SclPunctuator) ctx.Read (), Sequence<SclBinding, SclComma>.Read (ctx), (SclPunctuator) ctx.Read (), 0);
            }

            #region Parameterless constructor

            [ExcludeFromCodeCoverage]
            public Serializer () { }

            #endregion
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclBindings> {
            /// <summary>
            /// Only the bindings are copied from the origin; the parentheses come from the origin
            /// through Copy in BuildImpl.
            /// </summary>
            public Builder (SclBindings origin = null) : base (origin) { if (origin != null) { bindings = origin.Bindings; } }

            public override int TypeId { get { return SclConstants.Bindings; } }
            #region Property builders or slots

            #region Bindings
            private SequenceBuilder<SclBinding, SclComma> bindingsBuilder;
            public SequenceBuilder<SclBinding, SclComma> BindingsBuilder {
                // Lazily wraps the current bindings value in a separated-sequence builder.
                get { return bindingsBuilder ?? (bindingsBuilder = CreateSequenceBuilder<SclBinding, SclComma> (bindings)); }
            }
            private Sequence<SclBinding, SclComma> bindings;
            public Sequence<SclBinding, SclComma> Bindings {
                get { return bindings; }
                set {
                    bindings = value;
                    SetModified ();
                    // Discards any earlier builder so that the assigned sequence is what BuildImpl
                    // uses.
                    bindingsBuilder = null;
                }
            }

            #endregion

            #endregion

            protected override SclBindings BuildImpl () {
                if (Origin != null) {
                    // For an existing node, a built sequence from BindingsBuilder takes precedence
                    // over the raw field, and Copy keeps the original parentheses and records the
                    // copy.
                    return Origin.Copy ((bindingsBuilder)?.Build() ?? bindings, CopyTrackerToken);
                } else {
                    try {
                            // With no origin, SclEmit.Bindings receives only the sequence and the
                            // builder's comments.
                            return SclEmit.Instance.Bindings (
                                (bindingsBuilder)?.Build() ?? bindings,
                                this.Comments);
                    }
                    catch (ArgumentNullException ex) {
                        // Rewraps the null-member failure as the builder's missing-member
                        // exception.
                        throw GetMissingMemberException (ex);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Key reported by this type's Serializer.
        /// </summary>
        new const  long uniqueKey = 637660196980280915L ;
    }
}
