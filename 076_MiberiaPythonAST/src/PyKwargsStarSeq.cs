/*
 * Defines an immutable syntax-tree node holding a single child: a sequence of PyKwargOrStar items
 * separated by PyComma. The internal constructors reject a null sequence and then hand off to
 * protected constructors that only assign the field. The sequence fills the node's one traversal
 * slot itself, serializes itself, and is passed through PyEmit when the node is copied or
 * replaced. The nested Builder keeps either a plain sequence or a lazily created sequence builder,
 * and builds from the builder when it exists.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST {
    // Node(PyKwargsStarSeq)
    public class PyKwargsStarSeq : PyCompound {
        /// <summary>
        /// Separators are kept inside the sequence as PyComma elements, so this node stores no
        /// separate punctuator fields.
        /// </summary>
        public readonly Sequence<PyKwargOrStar, PyComma> KwargOrStars;
        public const string NodeName = "KwargsStarSeq";
        private static NodeFactory factory;
        private const long uniqueKey = 637819765946352898L;

        // Constructor
        [ExcludeFromCodeCoverage]
        internal PyKwargsStarSeq(Sequence<PyKwargOrStar, PyComma> kwargOrStars) : this(MemberValidation(kwargOrStars) ? kwargOrStars : null, 0) { }

        /// <summary>
        /// Returns true so it can run inside the constructor chain's ternary, before the base
        /// constructor runs; an empty sequence passes, and only null is rejected.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<PyKwargOrStar, PyComma> kwargOrStars) {
            string name = null;
            if(kwargOrStars == null)
                name = "KwargOrStars";
            if(name != null)
                throw new System.ArgumentNullException(name, "PyKwargsStarSeq must not contain null members.");
            return true;
        }

        /// <summary>
        /// The __filler overload skips validation; the serializer uses it to rebuild nodes from a
        /// stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargsStarSeq(Sequence<PyKwargOrStar, PyComma> kwargOrStars, int __filler) : base(0) {
            KwargOrStars = kwargOrStars;

        }

        // Location constructor
        [ExcludeFromCodeCoverage]
        internal PyKwargsStarSeq(Sequence<PyKwargOrStar, PyComma> kwargOrStars, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(kwargOrStars) ? kwargOrStars : null) { }

        [ExcludeFromCodeCoverage]
        protected PyKwargsStarSeq(ref LocationInfo locationInfo, Sequence<PyKwargOrStar, PyComma> kwargOrStars) : base(ref locationInfo, false) {
            KwargOrStars = kwargOrStars;

        }

        // Error Constructor
        [ExcludeFromCodeCoverage]
        protected PyKwargsStarSeq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)  { }

        // Copy Constructor
        [ExcludeFromCodeCoverage]
        protected internal PyKwargsStarSeq(Sequence<PlainAtom> text) : base(text) { } 

        // Empty Location Constructor
        [ExcludeFromCodeCoverage]
        protected internal PyKwargsStarSeq(ref LocationInfo locationInfo) : base(ref locationInfo, true) { } 

        // Copy
        [ExcludeFromCodeCoverage]
        protected PyKwargsStarSeq(PlainAtom node) : base(node)  { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.KwargsStarSeq;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                // The sequence fills the slot itself and returns the result, unlike nodes whose
                // children are filled one at a time.
                case 0: return KwargOrStars.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the single case in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        #region CopyMethods
        [ExcludeFromCodeCoverage]
        public static Factory<PyKwargsStarSeq, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Passing null keeps the current sequence, so Copy cannot produce a node without one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargsStarSeq Copy(Sequence<PyKwargOrStar, PyComma> kwargOrStars = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var newNode = PyEmit.Instance.CreateKwargsStarSeq(kwargOrStars ?? this.KwargOrStars);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => PyEmit.Instance.CreateKwargsStarSeq(ctx.Apply(KwargOrStars));

        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyKwargsStarSeq, Builder> {
            #region Factory methods

            protected override PyKwargsStarSeq CreateErrorNode(ref LocationInfo location) => new PyKwargsStarSeq(ref location);
            protected override PyKwargsStarSeq CreateErrorNode(Sequence<PlainAtom> text) => new PyKwargsStarSeq(text);

            #endregion
            public override Builder CreateBuilder(PyKwargsStarSeq node) => new Builder(node);

        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyKwargsStarSeq> {
#pragma warning disable 0169
            public override long Key => uniqueKey;
#pragma warning restore 0169
            /// <summary>
            /// The sequence writes itself, and CreateObject reads it back with the matching static
            /// Read.
            /// </summary>
            protected override void WriteChildren(PyKwargsStarSeq node, SerializerContext ctx) { node.KwargOrStars.Serialize(ctx); }
            protected override PyKwargsStarSeq CreateObject(SerializerContext ctx)
            {
                var obj = new PyKwargsStarSeq(Sequence<PyKwargOrStar, PyComma>.Read(ctx), 0);
                return obj;
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyKwargsStarSeq> {
            /// <summary>
            /// Shares the origin's sequence reference; no sequence builder exists until
            /// KwargOrStarsBuilder is first read.
            /// </summary>
            public Builder(PyKwargsStarSeq origin = null) : base(origin) {
                if(origin != null) {
                    kwargOrStars = origin.KwargOrStars;
                    
                }
            }

            public override int TypeId => PyConstants.KwargsStarSeq;

            #region KwargOrStars
            private Sequence<PyKwargOrStar, PyComma> kwargOrStars;
            /// <summary>
            /// When set, this builder wins over kwargOrStars in BuildImpl, even if the plain field
            /// was assigned before it was created.
            /// </summary>
            private Zenletia.Common.AST.SequenceBuilder<PyKwargOrStar, PyComma> kwargOrStarsBuilder;

            public SequenceBuilder<PyKwargOrStar, PyComma> KwargOrStarsBuilder {
                // Created on first access from whatever sequence is stored at that moment.
                get => kwargOrStarsBuilder ?? (kwargOrStarsBuilder = CreateSequenceBuilder(kwargOrStars));
            }

            public Sequence<PyKwargOrStar, PyComma> KwargOrStars {
                get => kwargOrStars;
                // Dropping the builder ensures that earlier edits made through KwargOrStarsBuilder
                // do not override the newly assigned sequence. Unlike the sibling node's builder
                // properties, this setter accepts null.
                set {
                    kwargOrStars = value;
                    SetModified();
                    kwargOrStarsBuilder = null;
                }
            }

            #endregion

            /// <summary>
            /// With an origin, a null sequence falls back to the origin's sequence through Copy.
            /// Without one, a null sequence makes PyEmit throw, and the exception is turned into a
            /// missing-member exception.
            /// </summary>
            protected override PyKwargsStarSeq BuildImpl() {
                if(Origin != null)
                    return Origin.Copy(kwargOrStarsBuilder?.Build() ?? kwargOrStars, CopyTrackerToken);
                try {
                    return PyEmit.Instance.KwargsStarSeq(kwargOrStarsBuilder?.Build() ?? kwargOrStars);
                } catch(System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
