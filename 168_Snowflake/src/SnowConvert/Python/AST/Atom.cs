/*
 * Defines two parenthesized star-atom nodes for the Python syntax tree. PyStarAtomPStar holds "(",
 * an optional PyStarTargetsTupleSeq and ")", while PyStarAtomPTarget holds "(", a required
 * PyTargetWithStarAtom and ")". Each node exposes its three children as numbered slots and
 * round-trips them through a serializer whose write order matches its read order. Copy and Replace
 * rebuild a node through PyEmit. A nested Builder edits only the inner child: when it starts from
 * an existing node, BuildImpl copies that node and keeps its parentheses; otherwise it asks PyEmit
 * for a new node and passes along the builder's comments.
 */
using System;
using Zenletia.Common.AST;
using AstNode = Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyStarAtomPStar : PyStarAtom
    {
        public const string NodeName = "StarAtomPStar";

        /// <summary>
        /// When the optional sequence's Value is null, the ?. operator makes the name null instead
        /// of throwing; the parentheses never contribute to the name.
        /// </summary>
        public override string GetName() => StarTargetsTupleSeq.Value?.GetName();

        /// <summary>
        /// Children in slot order 0, 1, 2. Only StarTargetsTupleSeq may be absent, because
        /// MemberValidation checks just Lpar and Rpar.
        /// </summary>
        public readonly PyPunctuator Lpar;
        public readonly Option<PyStarTargetsTupleSeq> StarTargetsTupleSeq;
        public readonly PyPunctuator Rpar;

        #region Constructors

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes lpar
        /// through unchanged. Its only job is to run the null checks before the field-assigning
        /// constructor runs. An empty sequence is accepted.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyStarAtomPStar(PyPunctuator lpar, Option<PyStarTargetsTupleSeq> starTargetsTupleSeq, PyPunctuator rpar) : this((MemberValidation(lpar, rpar) ? lpar : default), starTargetsTupleSeq, rpar, default(int)) { }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lpar, PyPunctuator rpar)
        {
            // The checks run in order, so when both punctuators are null the exception names
            // "Lpar".
            string nullMemberName = (lpar == null) ? "Lpar"
            : (rpar == null) ? "Rpar"
            : default;
            if (nullMemberName != null)
            {
                throw new global::System.ArgumentNullException(nullMemberName, "PyStarAtomPStar must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Non-validating constructor: the unused int only gives it a signature distinct from the
        /// validating one. The serializer calls it directly, so deserialized nodes skip the null
        /// checks and carry no LocationInfo.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarAtomPStar(PyPunctuator lpar, Option<PyStarTargetsTupleSeq> starTargetsTupleSeq, PyPunctuator rpar, int __filler) : base(default(int))
        {
            this.Lpar = lpar;
            this.StarTargetsTupleSeq = starTargetsTupleSeq;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Runs the same validation as the first constructor but also records the source location,
        /// and passes false to the base, so the node is not marked as an error.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyStarAtomPStar(PyPunctuator lpar, Option<PyStarTargetsTupleSeq> starTargetsTupleSeq, PyPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(lpar, rpar) ? lpar : default), starTargetsTupleSeq, rpar) { }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarAtomPStar(ref LocationInfo locationInfo, PyPunctuator lpar, Option<PyStarTargetsTupleSeq> starTargetsTupleSeq, PyPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.StarTargetsTupleSeq = starTargetsTupleSeq;
            this.Rpar = rpar;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarAtomPStar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Builds a node from raw atom text without assigning any children; the factory uses it for
        /// error nodes created from text.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyStarAtomPStar(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Also leaves every child unset, and always passes true as the error flag, unlike the
        /// location constructor above. The factory's location-based CreateErrorNode uses it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyStarAtomPStar(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarAtomPStar(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Structure

        /// <summary>
        /// Builder.TypeId returns the same constant, so a node and its builder report the same type
        /// id.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.StarAtomPStar; } }

        /// <summary>
        /// Slot indexes follow declaration order: 0 is Lpar, 1 is the sequence and 2 is Rpar. Any
        /// other index throws ArgumentException, so SlotCount must stay at 3. The optional child
        /// fills its slot through the Option's own Fill, not slot.Fill.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return StarTargetsTupleSeq.Fill(ref slot);
                case 2: return slot.Fill(Rpar);
                default:
                    throw new global::System.ArgumentException("Index out of bounds");
            }
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #endregion

        #region Factory

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory294 : Factory<PyStarAtomPStar, Builder>
        {
            /// <summary>
            /// Error nodes come from the constructors that set no children, so their Lpar,
            /// StarTargetsTupleSeq and Rpar stay at default values.
            /// </summary>
            protected override PyStarAtomPStar CreateErrorNode(ref LocationInfo location) => new PyStarAtomPStar(ref location);
            protected override PyStarAtomPStar CreateErrorNode(Sequence<PlainAtom> text) => new PyStarAtomPStar(text);
            public override Builder CreateBuilder(PyStarAtomPStar node) { return new Builder(node); }
        }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static Factory294 factory;
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyStarAtomPStar, Builder> Factory { get { return factory ?? (factory = new Factory294()); } }

        #endregion

        #region Serializer

        /// <summary>
        /// Returned as this serializer's Key; it differs from the key used by PyStarAtomPTarget's
        /// serializer below.
        /// </summary>
        private const long uniqueKey = 638309936253151700L;

        /// <summary>
        /// The Export attribute publishes the serializer to MEF composition as an
        /// ISerializerDelegate. WriteChildren and CreateObject must agree on the order Lpar,
        /// optional sequence, Rpar.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyStarAtomPStar>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(PyStarAtomPStar node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                // The Option writes itself, so an empty sequence is serialized too, and
                // Option.Read restores it at the matching position.
                node.StarTargetsTupleSeq.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            protected override PyStarAtomPStar CreateObject(SerializerContext ctx)
            {
                // Reads the children back in the order they were written and calls the __filler
                // constructor, so no null check runs.
                return new PyStarAtomPStar((PyPunctuator)ctx.Read(), Option<PyStarTargetsTupleSeq>.Read(ctx), (PyPunctuator)ctx.Read(), default(int));
            }
        }

        #endregion

        #region Copy

        /// <summary>
        /// A null argument (the default) keeps the current sequence. Any Option that is supplied,
        /// even one without a value, replaces it. Lpar and Rpar are always reused from this node.
        /// TrackCopy then records the result with the given token source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyStarAtomPStar Copy(Option<PyStarTargetsTupleSeq>? starTargetsTupleSeq = default(Option<PyStarTargetsTupleSeq>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateStarAtomPStar(Lpar, starTargetsTupleSeq.HasValue ? starTargetsTupleSeq.Value : StarTargetsTupleSeq, Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replace

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override AstNode Replace(ReplacerContext ctx)
        {
            // Each child, the parentheses included, goes through ctx.Apply first, so a replacement
            // anywhere below this node shows up in the rebuilt node.
            return PyEmit.Instance.CreateStarAtomPStar(
                ctx.Apply(Lpar), 
                ctx.Apply(StarTargetsTupleSeq), 
                ctx.Apply(Rpar)
            );
        }
        #endregion

        #region Builder

        /// <summary>
        /// Only the inner sequence can be edited. The parentheses come from the origin when
        /// BuildImpl copies, and otherwise from PyEmit.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarAtomPStar>
        {
            private Member<PyStarTargetsTupleSeq> starTargetsTupleSeq;

            public Builder(PyStarAtomPStar origin = null) : base(origin)
            {
                if (origin != null)
                {
                    #region Slot binding

                    // The member is set only when the origin actually has a sequence; otherwise it
                    // stays unset and BuildImpl passes its empty Value.
                    if (origin.StarTargetsTupleSeq.HasValue)
                    {
                        this.starTargetsTupleSeq.Value = origin.StarTargetsTupleSeq.Value;
                    }
                    #endregion
                }
            }

            public override int TypeId => PyConstants.StarAtomPStar;

            #region Properties

            public PyStarTargetsTupleSeq StarTargetsTupleSeq
            {
                get => starTargetsTupleSeq.Value;
                // Goes through Member.SetValue with this builder as owner. Unlike
                // PyStarAtomPTarget's setter, it does not reject null, because the child is
                // optional.
                set => starTargetsTupleSeq.SetValue(value, this);
            }

            #endregion

            #region Builders

            /// <summary>
            /// A nested builder stored in the member takes precedence over the plain value when
            /// BuildImpl runs.
            /// </summary>
            public TBuilder GetStarTargetsTupleSeqBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarTargetsTupleSeq where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.starTargetsTupleSeq);
            public void SetStarTargetsTupleSeqBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarTargetsTupleSeq => this.starTargetsTupleSeq.SetBuilder(builder, this);
            #endregion


            #region Slot Proxy

            /// <summary>
            /// Created and cached on the first GetStarTargetsTupleSeqSlot call, then shared by
            /// every Builder instance.
            /// </summary>
            private static MemberAccessor<PyStarTargetsTupleSeq, Builder> starTargetsTupleSeqAccessor;
            /// <summary>
            /// Returns a reference to this builder's own member field, so the proxy reads and
            /// writes that field in place instead of a copy of it.
            /// </summary>
            private static ref Member<PyStarTargetsTupleSeq> AccessStarTargetsTupleSeq(Builder builder) => ref builder.starTargetsTupleSeq;

            public MemberProxy<PyStarTargetsTupleSeq> GetStarTargetsTupleSeqSlot() => CreateMemberProxy<Builder, PyStarTargetsTupleSeq>(this, starTargetsTupleSeqAccessor ?? (starTargetsTupleSeqAccessor = new MemberAccessor<PyStarTargetsTupleSeq, Builder>(AccessStarTargetsTupleSeq)));
            #endregion

            protected override PyStarAtomPStar BuildImpl()
            {
                // Example: a builder made from an existing node with a nested sequence builder set
                // calls Origin.Copy with that builder's Build() result, keeping the origin's Lpar
                // and Rpar. Builder comments are not passed on this path, and it sits outside the
                // try.
                if (Origin != null) return Origin.Copy(this.starTargetsTupleSeq.Builder?.Build() ?? this.starTargetsTupleSeq.Value, CopyTrackerToken);
                try
                {
                    // A missing required member surfaces as an ArgumentNullException, which is
                    // rethrown as the exception that GetMissingMemberException produces.
                    return PyEmit.Instance.StarAtomPStar(
                        this.starTargetsTupleSeq.Builder?.Build() ?? this.starTargetsTupleSeq.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Same three-slot layout as PyStarAtomPStar, but the middle child is required and is not
    /// wrapped in Option.
    /// </summary>
    public class PyStarAtomPTarget : PyStarAtom
    {
        public const string NodeName = "StarAtomPTarget";

        /// <summary>
        /// Calls GetName on the target with no null check. The validating constructors guarantee a
        /// non-null target, but the serializer path does not check.
        /// </summary>
        public override string GetName() => TargetWithStarAtom.GetName();

        public readonly PyPunctuator Lpar;
        public readonly PyTargetWithStarAtom TargetWithStarAtom;
        public readonly PyPunctuator Rpar;

        #region Constructors

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyStarAtomPTarget(PyPunctuator lpar, PyTargetWithStarAtom targetWithStarAtom, PyPunctuator rpar) : this((MemberValidation(lpar, targetWithStarAtom, rpar) ? lpar : default), targetWithStarAtom, rpar, default(int)) { }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lpar, PyTargetWithStarAtom targetWithStarAtom, PyPunctuator rpar)
        {
            // All three members are checked, in the order Lpar, TargetWithStarAtom, Rpar, and the
            // first null one is the one reported.
            string nullMemberName = (lpar == null) ? "Lpar"
            : (targetWithStarAtom == null) ? "TargetWithStarAtom"
            : (rpar == null) ? "Rpar"
            : default;
            if (nullMemberName != null)
            {
                throw new global::System.ArgumentNullException(nullMemberName, "PyStarAtomPTarget must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The serializer uses this constructor, bypassing MemberValidation, just as for
        /// PyStarAtomPStar.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarAtomPTarget(PyPunctuator lpar, PyTargetWithStarAtom targetWithStarAtom, PyPunctuator rpar, int __filler) : base(default(int))
        {
            this.Lpar = lpar;
            this.TargetWithStarAtom = targetWithStarAtom;
            this.Rpar = rpar;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyStarAtomPTarget(PyPunctuator lpar, PyTargetWithStarAtom targetWithStarAtom, PyPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(lpar, targetWithStarAtom, rpar) ? lpar : default), targetWithStarAtom, rpar) { }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarAtomPTarget(ref LocationInfo locationInfo, PyPunctuator lpar, PyTargetWithStarAtom targetWithStarAtom, PyPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.TargetWithStarAtom = targetWithStarAtom;
            this.Rpar = rpar;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarAtomPTarget(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyStarAtomPTarget(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Passes true as the error flag; the factory's location-based CreateErrorNode builds
        /// through it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyStarAtomPTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarAtomPTarget(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Structure

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.StarAtomPTarget; } }

        /// <summary>
        /// Slot 1 uses slot.Fill directly because the target is a plain reference rather than an
        /// Option. Indexes outside 0 to 2 throw.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return slot.Fill(TargetWithStarAtom);
                case 2: return slot.Fill(Rpar);
                default:
                    throw new global::System.ArgumentException("Index out of bounds");
            }
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #endregion

        #region Factory

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory295 : Factory<PyStarAtomPTarget, Builder>
        {
            protected override PyStarAtomPTarget CreateErrorNode(ref LocationInfo location) => new PyStarAtomPTarget(ref location);
            protected override PyStarAtomPTarget CreateErrorNode(Sequence<PlainAtom> text) => new PyStarAtomPTarget(text);
            public override Builder CreateBuilder(PyStarAtomPTarget node) { return new Builder(node); }
        }

        private static Factory295 factory;
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyStarAtomPTarget, Builder> Factory { get { return factory ?? (factory = new Factory295()); } }

        #endregion

        #region Serializer

        /// <summary>
        /// Serializer key for this type, distinct from PyStarAtomPStar's key above.
        /// </summary>
        private const long uniqueKey = 638309936253152720L;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyStarAtomPTarget>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(PyStarAtomPTarget node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.TargetWithStarAtom);
                ctx.Write(node.Rpar);
            }
            protected override PyStarAtomPTarget CreateObject(SerializerContext ctx)
            {
                // Casts each value read back to the type written at that position; the order must
                // match WriteChildren.
                return new PyStarAtomPTarget((PyPunctuator)ctx.Read(), (PyTargetWithStarAtom)ctx.Read(), (PyPunctuator)ctx.Read(), default(int));
            }
        }

        #endregion

        #region Copy

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyStarAtomPTarget Copy(PyTargetWithStarAtom targetWithStarAtom = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Because of the ?? fallback, passing null keeps the current target, so Copy can never
            // clear the required child.
            var result = PyEmit.Instance.CreateStarAtomPTarget(Lpar, targetWithStarAtom ?? TargetWithStarAtom, Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replace

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override AstNode Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateStarAtomPTarget(
                ctx.Apply(Lpar), 
                ctx.Apply(TargetWithStarAtom),
                ctx.Apply(Rpar)
            );
        }
        #endregion

        #region Builder

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarAtomPTarget>
        {
            private Member<PyTargetWithStarAtom> targetWithStarAtom;

            public Builder(PyStarAtomPTarget origin = null) : base(origin)
            {
                if (origin != null)
                {
                    #region Slot binding

                    // Copied without a HasValue check, because the origin's target is a required
                    // member.
                    this.targetWithStarAtom.Value = origin.TargetWithStarAtom;
                    #endregion
                }
            }

            public override int TypeId => PyConstants.StarAtomPTarget;

            #region Properties

            public PyTargetWithStarAtom TargetWithStarAtom
            {
                get => targetWithStarAtom.Value;
                // Rejects null at assignment time, so a missing target is caught before BuildImpl
                // runs.
                set => targetWithStarAtom.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TargetWithStarAtom value can't be null."), this);
            }

            #endregion

            #region Builders

            public TBuilder GetTargetWithStarAtomBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTargetWithStarAtom where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.targetWithStarAtom);
            public void SetTargetWithStarAtomBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTargetWithStarAtom => this.targetWithStarAtom.SetBuilder(builder, this);
            #endregion


            #region Slot Proxy

            private static MemberAccessor<PyTargetWithStarAtom, Builder> targetWithStarAtomAccessor;
            private static ref Member<PyTargetWithStarAtom> AccessTargetWithStarAtom(Builder builder) => ref builder.targetWithStarAtom;

            public MemberProxy<PyTargetWithStarAtom> GetTargetWithStarAtomSlot() => CreateMemberProxy<Builder, PyTargetWithStarAtom>(this, targetWithStarAtomAccessor ?? (targetWithStarAtomAccessor = new MemberAccessor<PyTargetWithStarAtom, Builder>(AccessTargetWithStarAtom)));
            #endregion

            protected override PyStarAtomPTarget BuildImpl()
            {
                // Only the non-origin path is inside the try, so an ArgumentNullException thrown
                // while copying propagates unchanged rather than through
                // GetMissingMemberException.
                if (Origin != null) return Origin.Copy(this.targetWithStarAtom.GetValue(), CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.StarAtomPTarget(
                        this.targetWithStarAtom.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
