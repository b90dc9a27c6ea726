/*
 * Defines the immutable syntax-tree node for the override modifier, a SclModifier whose only child
 * is a keyword. Validating constructors refuse a null keyword, and error constructors leave it
 * null and flag the node instead. GetSlot exposes the keyword as the single child, and Copy and
 * Replace make new nodes through SclEmit. Serializer writes and reads the keyword. The Builder has
 * no editable members, so building either copies the origin or asks SclEmit for a fresh node with
 * the builder's comments.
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
    /// <term><c>SclKeyword</c> <description>Override</description></term>
    /// </item>
    /// </list>
    /// </remarks>
    public class  SclModifierOverride : SclModifier {
        #region Public members

        /// <summary>
        /// The only child; null on error nodes.
        /// </summary>
        public readonly SclKeyword Override;
        public new const string NodeName = "ModifierOverride";

        /// <summary>
        /// Created the first time Factory is read, then cached.
        /// </summary>
        private static new Factory16 factory;

        #endregion

        #region Constructor and validation

        // Main constructor
        [ExcludeFromCodeCoverage]
        internal SclModifierOverride (SclKeyword Override) : this(MemberValidation(@Override) ? @Override : null, 0) {
        }

        /// <summary>Validates the consistency of the specified member values.</summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclKeyword @Override) {
            // The keyword is the only member checked; a null one throws ArgumentNullException
            // naming Override before any field is set, because this runs in the constructor
            // initializer.
            string message = (@Override == null) ? "Override" : null;
            if (message != null) { throw new ArgumentNullException(message, "SclModifierOverride must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Unchecked form; the int only separates the overload, and the serializer builds nodes
        /// through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclModifierOverride(SclKeyword @Override, int __filler) : base(0) {
            this.Override = @Override;
        }

        #region Located constructors

        /// <summary>
        /// Checks the keyword, then records the location with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclModifierOverride (SclKeyword @Override, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@Override) ? @Override : null) {
        }

        [ExcludeFromCodeCoverage]
        protected SclModifierOverride (ref LocationInfo locationInfo, SclKeyword @Override) : base (ref locationInfo, false) {
            this.Override = @Override;
        }

        /// <summary>
        /// Location and error flag only; Override stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclModifierOverride (ref LocationInfo locationInfo, bool isError) :
            base (ref locationInfo, isError) {
        }

        #endregion

        /// <summary>
        /// Error node made from raw text, used by Factory16.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclModifierOverride (Sequence<PlainAtom> text) : base (text) {
        }

        /// <summary>
        /// Passes isError true, so this node is an error carrying a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclModifierOverride (ref LocationInfo locationInfo) : base (ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected SclModifierOverride (PlainAtom node) : base (node) {
        }

        #endregion

        #region AST overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.ModifierOverride; } }

        /// <summary>
        /// Only index 0 is valid, in line with SlotCount returning 1; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected  override int GetSlot (int index, ref Slot slot) {
            switch (index) {
            case 0: return slot.Fill (Override);
            default: throw new ArgumentException ("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion

        #region Factory methods

        [ExcludeFromCodeCoverage]
        public static new Factory<SclModifierOverride, Builder> Factory {
            get { return factory ?? (factory = new Factory16()); }
        }

        /// <summary>
        /// Has nothing to override, so the copy always reuses this node's keyword and is recorded
        /// through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclModifierOverride Copy (ICopyTrackerTokenSource trackerTokenSource = null) {
            var _result = SclEmit.Instance.CreateModifierOverride (Override);
            TrackCopy (_result, trackerTokenSource);
            return _result;
        }

        [ExcludeFromCodeCoverage]
        protected override SclCompound Replace(ReplacerContext ctx) {
            // The keyword still goes through the replacer, so a Replace pass can swap it.
            return SclEmit.Instance.CreateModifierOverride (ctx.Apply (this.Override));
        }

        [ExcludeFromCodeCoverage]
        private class Factory16 : Zenletia.Common.AST.Factory<SclModifierOverride, Builder> {
            protected override SclModifierOverride CreateErrorNode (ref LocationInfo location) {
                return new SclModifierOverride (ref location);
            }

            protected override SclModifierOverride CreateErrorNode (Sequence<PlainAtom> text) {
                return new SclModifierOverride (text);
            }

            public override Builder CreateBuilder (SclModifierOverride node) {
                return new Builder (node);
            }

            #region Parameterless constructor

            [ExcludeFromCodeCoverage]
            public Factory16 () { }

            #endregion
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export (typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclModifierOverride> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The single keyword written here is the single value CreateObject reads back.
            /// </summary>
            protected override void WriteChildren (SclModifierOverride node, SerializerContext ctx) {
                ctx.Write (node.Override);
            }

           protected override SclModifierOverride CreateObject (SerializerContext ctx) {
                return new SclModifierOverride ((SclKeyword) ctx.Read (), 0);
            }

            #region Parameterless constructor

            [ExcludeFromCodeCoverage]
            public Serializer () { }

            #endregion
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclModifierOverride> {
            /// <summary>
            /// Keeps the origin for BuildImpl; there are no member fields to seed.
            /// </summary>
            public Builder (SclModifierOverride origin = null) : base (origin) { }

            public override int TypeId { get { return SclConstants.ModifierOverride; } }
            #region Property builders or slots

            #endregion

            /// <summary>
            /// With an origin, this returns a tracked Copy; without one, SclEmit.ModifierOverride
            /// gets only the comments.
            /// </summary>
            protected override SclModifierOverride BuildImpl () {
                if (Origin != null) {
                    return Origin.Copy (CopyTrackerToken);
                } else {
                    try {
                            return SclEmit.Instance.ModifierOverride (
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
        /// Value that Serializer.Key returns for this node type.
        /// </summary>
        new const  long uniqueKey = 637660082648031628L ;
    }
}
