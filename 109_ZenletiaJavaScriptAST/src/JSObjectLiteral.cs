/*
 * Represents a JavaScript object literal as an immutable syntax node made of an opening brace, a
 * sequence of property assignments with comma separators, and a closing brace. Validation only
 * requires the sequence to be non-null and does not look at its entries. The sequence fills its
 * own slot and serializes itself. The nested Builder edits it either as a whole value or through a
 * lazily created sequence builder, and prefers the sequence builder when building.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    public class JSObjectLiteral : JSExpr
    {
        #region Node Definition

        public readonly JSPunctuator Lbrace;
        /// <summary>
        /// A single sequence typed by element JSPropertyAssignment and separator JSComma. It must
        /// be non-null even when the literal has no properties.
        /// </summary>
        public readonly Sequence<JSPropertyAssignment, JSComma> Properties;
        public readonly JSPunctuator Rbrace;

        #endregion

        public const string NodeName = "ObjectLiteral";

        public override Precedence Precedence
        {
            get { return Precedence.Atomic; }
        }

        /// <summary>
        /// MemberValidation throws on the first null member and otherwise returns true, so lbrace
        /// passes through to the unchecked storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSObjectLiteral(JSPunctuator lbrace, Sequence<JSPropertyAssignment, JSComma> properties, JSPunctuator rbrace) : this(MemberValidation(lbrace, properties, rbrace) ? lbrace : null, properties, rbrace, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSPunctuator lbrace, Sequence<JSPropertyAssignment, JSComma> properties, JSPunctuator rbrace)
        {
            // Checked in declaration order. For example, if lbrace is present but both properties
            // and rbrace are null, the exception names Properties.
            string emptyMember = lbrace == null ? nameof(Lbrace) : null;
            emptyMember = emptyMember ?? (properties == null ? nameof(Properties) : null);
            emptyMember = emptyMember ?? (rbrace == null ? nameof(Rbrace) : null);

            if (emptyMember != null) throw new ArgumentNullException(emptyMember, "JSObjectLiteral must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores members unchecked; the int only selects this overload. The serializer uses it
        /// when reading.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSObjectLiteral(JSPunctuator lbrace, Sequence<JSPropertyAssignment, JSComma> properties, JSPunctuator rbrace, int __filler)
            : base(0)
        {
            this.Lbrace = lbrace;
            this.Properties = properties;
            this.Rbrace = rbrace;
        }

        [ExcludeFromCodeCoverage]
        internal JSObjectLiteral(JSPunctuator lbrace, Sequence<JSPropertyAssignment, JSComma> properties, JSPunctuator rbrace, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lbrace, properties, rbrace) ? lbrace : null, properties, rbrace) { }

        [ExcludeFromCodeCoverage]
        protected JSObjectLiteral(ref LocationInfo locationInfo, JSPunctuator lbrace, Sequence<JSPropertyAssignment, JSComma> properties, JSPunctuator rbrace)
            : base(ref locationInfo, false)
        {
            this.Lbrace = lbrace;
            this.Properties = properties;
            this.Rbrace = rbrace;
        }

        /// <summary>
        /// This and the following constructors set no members, so Lbrace, Properties and Rbrace
        /// stay null on error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSObjectLiteral(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSObjectLiteral(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSObjectLiteral(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSObjectLiteral(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.ObjectLiteral; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Lbrace);
                // The sequence fills the slot itself rather than going through slot.Fill.
                case 1: return this.Properties.Fill(ref slot);
                case 2: return slot.Fill(this.Rbrace);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #region Node Factory

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<JSObjectLiteral, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSObjectLiteral, Builder>
        {
            protected override JSObjectLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new JSObjectLiteral(ref location);
            }

            protected override JSObjectLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSObjectLiteral(text);
            }

            public override Builder CreateBuilder(JSObjectLiteral node)
            {
                return new Builder(node);
            }
        }

        #endregion
        #region Serialization

        private const long uniqueKey = 635931956092290237;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSObjectLiteral>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(JSObjectLiteral node, SerializerContext ctx)
            {
                ctx.Write<JSPunctuator>(node.Lbrace);
                // The sequence writes itself between the two braces, and CreateObject reads it
                // with Sequence.Read at the same position, so the order must match.
                node.Properties.Serialize(ctx);
                ctx.Write<JSPunctuator>(node.Rbrace);
            }

            protected override JSObjectLiteral CreateObject(SerializerContext ctx)
            {
                var node = new JSObjectLiteral(
                    (JSPunctuator)ctx.Read()
                    , Sequence<JSPropertyAssignment, JSComma>.Read(ctx)
                    , (JSPunctuator)ctx.Read()
                    , 0);
                return node;
            }
        }

        #endregion
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSObjectLiteral>
        {
            /// <summary>
            /// The same member is held in two forms. BuildImpl uses propertiesBuilder whenever one
            /// exists and falls back to the plain sequence otherwise.
            /// </summary>
            private Sequence<JSPropertyAssignment, JSComma> properties;
			private SequenceBuilder<JSPropertyAssignment, JSComma> propertiesBuilder;
			
            public Builder(JSObjectLiteral origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only the sequence is taken from the origin. The braces are carried over by
                    // Copy in BuildImpl.
                    this.properties = origin.Properties;
                }
            }

            public override int TypeId { get { return JSConstants.ObjectLiteral; } }

            #region Member: Properties

			public SequenceBuilder<JSPropertyAssignment, JSComma> PropertiesBuilder
            {
                // Created on first access from whatever sequence is current at that point, then
                // reused until Properties is assigned.
                get { return this.propertiesBuilder ?? (this.propertiesBuilder = CreateSequenceBuilder(properties)); }
            }
            public Sequence<JSPropertyAssignment, JSComma> Properties
            {
                get { return this.properties; }
                set
                {
					// Assigning marks the builder modified and drops any sequence builder. Edits
					// made through an earlier PropertiesBuilder are then lost, and the next access
					// starts from the new value.
					this.properties = value;
					SetModified();
					this.propertiesBuilder = null;
                }
            }
			#endregion
			
            /// <summary>
            /// A sequence builder, once created, is built and wins over the stored sequence even if
            /// it was never edited. With an origin, Copy keeps the origin's braces. Without one,
            /// the sequence and Comments go to JSEmit, and an ArgumentNullException is turned into
            /// the exception built by GetMissingMemberException.
            /// </summary>
            protected override JSObjectLiteral BuildImpl()
            {
                if (Origin != null) return Origin.Copy(
					this.propertiesBuilder?.Build() ?? this.properties					, CopyTrackerToken);

                try
                {
                    return JSEmit.Instance.ObjectLiteral(
						this.propertiesBuilder?.Build() ?? this.properties					, Comments);
                }
                catch (ArgumentNullException exn)
                {
                    throw GetMissingMemberException(exn);
                }
            }
        }

        #endregion
        #region Copy Methods

        /// <summary>
        /// A null properties argument keeps this node's sequence, so Copy cannot clear it. Both
        /// braces always come from this node, and the new node is registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSObjectLiteral Copy(
            Sequence<JSPropertyAssignment, JSComma> properties = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = JSEmit.Instance.CreateObjectLiteral(
                this.Lbrace
                , properties ?? this.Properties
                , this.Rbrace);

            TrackCopy(newNode, trackerTokenSource);

            return newNode;
        }

        /// <summary>
        /// Unlike Copy, this passes both braces through the replacer context as well as the
        /// sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        => JSEmit.Instance.CreateObjectLiteral(
            ctx.Apply(this.Lbrace)
            , ctx.Apply(this.Properties)
            , ctx.Apply(this.Rbrace));
        #endregion
    }

}
