/*
 * Defines an immutable syntax-tree node made of a sequence of TdsTdpidValue children followed by a
 * slash punctuator, together with the code that builds, copies, rewrites and serializes it. The
 * internal constructors reject a null child before passing both children to protected constructors
 * that store them. The error-node constructors record only a location or raw text. Tree walkers
 * read the children through GetSlot in a fixed order, the value sequence at slot 0 and then the
 * slash at slot 1, and the serializer writes and reads them in that same order. Builder collects a
 * new value sequence and turns it into a node, either by copying an origin node or by calling
 * TdsEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast 
{
    /// <summary>
    /// The children are readonly, so every change goes through Copy, Replace or Builder, and each
    /// of these produces a new node instead of editing this one.
    /// </summary>
    public class TdsTdpid : TdsCompound
    {
        #region Children 
        /// <summary>
        /// Slot 0 holds the values that come before the slash. Only the validating constructors
        /// check it for null.
        /// </summary>
        public readonly Sequence<TdsTdpidValue> TdPidValue;
        /// <summary>
        /// Slot 1 holds the trailing slash. Copy always reuses it, so a copied node keeps this
        /// node's slash.
        /// </summary>
        public readonly TdsPunctuator Slash;
        #endregion
        public const string NodeName = "Tdpid";

        /// <summary>
        /// Created on the first read of the Factory property and reused for every later read.
        /// </summary>
        private static NodeFactory factory;

        #region Constructors
        /// <summary>
        /// MemberValidation throws before the storing constructor runs, so a null child never
        /// reaches the fields. Its true result only lets the value pass through the conditional,
        /// and the literal 0 selects the protected storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTdpid(
            Sequence<TdsTdpidValue> tdPidValue,
            TdsPunctuator slash
            ) : this(MemberValidation(tdPidValue, slash) ? tdPidValue : default, slash, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Sequence<TdsTdpidValue> tdPidValue,
            TdsPunctuator slash
)
        {
            // Checks the children in declaration order and reports only the first null one; when
            // both children are null, the exception names TdPidValue.
            var name =
                                         tdPidValue == null ? "TdPidValue" : 
                                         slash == null ? "Slash" : 
                                         null;
            if (name != null) {
                // Throwing here, rather than returning false, is what stops construction, and the
                // parameter name tells the caller which child was absent.
                throw new ArgumentNullException(name, "TdsTdpid must not contain null members.");
            } else {
                return true;
            }
        }
        /// <summary>
        /// Stores the children without checking them. The unused int only tells this overload apart
        /// from the internal one with the same child types. The deserializer calls this overload,
        /// so nodes read from a stream skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTdpid(
            Sequence<TdsTdpidValue> tdPidValue,
            TdsPunctuator slash,
            int __filler
            ) : base(0)
        {
            this.TdPidValue = tdPidValue;
            this.Slash = slash;
        }
        #endregion
        #region Error node constructors and children management methods
        /// <summary>
        /// Applies the same null check as the first constructor and also attaches a source
        /// location, which it passes by ref to the storing overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTdpid(
Sequence<TdsTdpidValue> tdPidValue,
TdsPunctuator slash,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tdPidValue, slash) ? tdPidValue : default, slash)
        { 
        }

        /// <summary>
        /// Passes isError false to the base, marking a well-formed node that also carries a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTdpid(
            ref LocationInfo locationInfo,
            Sequence<TdsTdpidValue> tdPidValue,
            TdsPunctuator slash
            ) : base(ref locationInfo, false)
        {
            this.TdPidValue = tdPidValue;
            this.Slash = slash;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves. No children are assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTdpid(
            ref LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text atoms and sets no children. NodeFactory uses it for
        /// text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTdpid(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location by passing isError true, with no children set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTdpid(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTdpid(PlainAtom node)
           : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Returns the same constant as Builder.TypeId, so a builder and the node it builds
                // report the same kind.
                return TdsConstants.Tdpid;
            }
        }

        #region Children Management
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The case order must match SlotCount and the order used by the serializer.
            switch (index)
            {
                // The sequence fills the slot itself, while single children go through slot.Fill.
                case 0: return TdPidValue.Fill(ref slot);
                case 1: return slot.Fill(Slash);
                // Thrown for any index other than 0 or 1, negative indexes included.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases handled in GetSlot.
                return 2;
            }
        }

        #endregion

        #region Factory & Builder & Replacer
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTdpid, Builder> Factory
        {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Builds a new node through TdsEmit from the given sequence or, when that is null, from
        /// the current one, and always reuses the current slash. TrackCopy then links the copy to
        /// this node through the optional token source. For example, Copy() with no arguments
        /// returns a node with the same two children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTdpid Copy(Sequence<TdsTdpidValue> tdPidValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var retNode = TdsEmit.Instance.CreateTdpid(tdPidValue ?? TdPidValue, Slash);
            TrackCopy(retNode, trackerTokenSource);
            return retNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each child through ctx.Apply in slot order and rebuilds the node from the
            // results.
            return TdsEmit.Instance.CreateTdpid(
                ctx.Apply(TdPidValue),
                ctx.Apply(Slash)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTdpid, Builder>
        {
            protected override TdsTdpid CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTdpid(ref location);
            }

            protected override TdsTdpid CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTdpid(text);
            }

            public override Builder CreateBuilder(TdsTdpid node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Returned as the serializer Key, so stored data can be matched back to this node type.
        /// </summary>
        const long uniqueKey = 639276723739105228L;

        /// <summary>
        /// The Export attribute publishes this class to MEF composition as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTdpid>
        {
            public override long Key
            { get { return TdsTdpid.uniqueKey; } }

            protected override void WriteChildren(TdsTdpid node, SerializerContext ctx)
            {
                // Writes the values first and then the slash; CreateObject must read them back in
                // the same order.
                node.TdPidValue.Serialize(ctx);
                ctx.Write(node.Slash);
            }

            protected override TdsTdpid CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the sequence is read before the slash,
                // which matches WriteChildren.
                return new TdsTdpid(Sequence<TdsTdpidValue>.Read(ctx), (TdsPunctuator)ctx.Read(), 0);
            }
        }
    #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTdpid>
        {
            /// <summary>
            /// Starts from the origin's values, or stays null when there is no origin and nothing
            /// has been set.
            /// </summary>
            Sequence<TdsTdpidValue> tdPidValue = default;
            /// <summary>
            /// Created only when first requested. Once it exists, BuildImpl uses its result instead
            /// of tdPidValue.
            /// </summary>
            SequenceBuilder<TdsTdpidValue> tdPidValueBuilder = default;
            public Builder(TdsTdpid origin = null) : base(origin)
            {
                if (origin != null) {
                    tdPidValue = origin.TdPidValue;
                }
            }

            public override int TypeId { get { return TdsConstants.Tdpid; } }

            /// <summary>
            /// Gets a builder for the TdpidValue element.
            /// -Creates and fills a new builder with the current value if it doesn't exist.
            /// -Don't use after setting the TdpidValue property.
            /// </summary>
            public SequenceBuilder<TdsTdpidValue> TdPidValueBuilder {
                get {
                    return tdPidValueBuilder ?? (tdPidValueBuilder = CreateSequenceBuilder(tdPidValue));
                }
            }
            public Sequence<TdsTdpidValue> TdPidValue {
                get {
                    return tdPidValue;
                }
                // Assigning a whole sequence clears the sequence builder, so edits made through an
                // earlier TdPidValueBuilder are dropped.
                set {
                    tdPidValue = value;
                    SetModified();
                    tdPidValueBuilder = null;
                }
            }
            /// <summary>
            /// With an origin, the node is copied and keeps the origin's slash. Without one,
            /// TdsEmit.Tdpid receives only the values and the comments. In both cases, a sequence
            /// builder that exists takes precedence over the stored sequence.
            /// </summary>
            protected override TdsTdpid BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(tdPidValueBuilder?.Build() ?? tdPidValue, CopyTrackerToken);
                }

                try {
                    return TdsEmit.Instance.Tdpid(
                        tdPidValueBuilder?.Build() ?? tdPidValue,
                        Comments
                    );
                } catch (ArgumentNullException ex) {
                    // Turns a null-member error from node creation into the base class's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
