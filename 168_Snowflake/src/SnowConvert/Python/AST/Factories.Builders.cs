/*
 * Defines two immutable Python AST nodes. One is a double-star entry that wraps a single PyKvpair.
 * The other is a comma-separated sequence of those entries with an optional trailing comma. Nodes
 * come from validating internal constructors, from PyEmit calls (used by Copy, Replace and the
 * builders), or from a mutable Builder seeded from an existing node. A cached Factory subclass
 * makes error nodes and builders. An exported serializer writes children in the same order GetSlot
 * exposes them and reads them back through the non-validating constructor.
 */
#nullable enable
using System;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Collections.Immutable;

namespace Snowflake.SnowConvert.Python.AST {
    /// <summary>
    /// Restrictions:
    /// - not contains null memmbers
    /// </summary>
    public class PyDoubleStarKvpairPair  : PyDoubleStarKvpair {

        #region Constant members
        /// <summary>
        /// The only child. The validating constructors reject null, but the error-node constructors
        /// never assign it, so on error nodes it stays null.
        /// </summary>
        public readonly PyKvpair Kvpair;

        #region Factory & Serialization
        public const string NodeName = "DoubleStarKvpairPair";
        private static Factory312? factory = null;
        /// <summary>
        /// Returned as the serializer Key, which identifies this node type when serialized data is
        /// read back.
        /// </summary>
        private const long uniqueKey = 638309936253170510L; 
        #endregion
        #endregion

        #region Getters
        /// <summary>
        /// The name comes from the wrapped pair, so this node has no naming logic of its own.
        /// </summary>
        public override string GetName() => Kvpair.GetName();
        #endregion

        #region Constructors
        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument, so a null pair throws
        /// before any base constructor runs. The default! branch is never taken, because validation
        /// either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairPair(PyKvpair kvpair):
            this(MemberValidation(kvpair)? kvpair : default!,0) {}
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyKvpair kvpair) {
            string? argWithNull = kvpair == null ? nameof(Kvpair) : null;
            if (argWithNull!=null)
            {
                throw new ArgumentNullException(argWithNull, $"PyDoubleStarKvpairPair must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only tells this overload apart from the validating one. It skips the
        /// null check, and the serializer uses it to rebuild nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairPair(PyKvpair kvpair, int __filler)
            :base(0) {
            this.Kvpair = kvpair;
        }
        /// <summary>
        /// Same null check as the plain constructor, but it also carries source location into the
        /// base class as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairPair(PyKvpair kvpair, ref Zenletia.Common.AST.LocationInfo locationInfo):
            this(ref locationInfo, MemberValidation(kvpair)? kvpair : default!) {}       
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairPair(ref Zenletia.Common.AST.LocationInfo locationInfo, PyKvpair kvpair)
            :base(ref locationInfo, false) {
            this.Kvpair = kvpair;
        }
        
        /// <summary>
        /// Error-node path. isError is passed to the base and Kvpair is left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairPair(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            :base(ref locationInfo, isError) {
        }
        /// <summary>
        /// Error node built from raw tokens instead of a parsed pair; Factory312 uses it for
        /// unparsable text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyDoubleStarKvpairPair(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            :base(text) {
        }
        /// <summary>
        /// Location-only error node, with isError fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyDoubleStarKvpairPair(ref Zenletia.Common.AST.LocationInfo locationInfo)
            :base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairPair(Zenletia.Common.AST.PlainAtom node)
            :base(node){
        }
        #endregion
        #region Compound overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.DoubleStarKvpairPair;

        /// <summary>
        /// Index 0 is the only valid slot and it holds the pair; any other index throws. This
        /// matches SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if(index == 0) return slot.Fill(Kvpair);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        #endregion

        #region Factory implementations
        [ExcludeFromCodeCoverage]
        public static Factory<PyDoubleStarKvpairPair, PyDoubleStarKvpairPair.Builder> Factory => PyDoubleStarKvpairPair.factory ??= new Factory312();

        /// <summary>
        /// lExpr, rExpr and the tracker are all forwarded to Kvpair.Copy, so any substitution
        /// happens inside the pair. The new outer node is then registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDoubleStarKvpairPair Copy(PyExpr? lExpr = null,PyExpr? rExpr = null,ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateDoubleStarKvpairPair(Kvpair.Copy(lExpr,rExpr,trackerTokenSource));   
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Rebuilds through PyEmit with the context applied to the single child. The node itself is
        /// never mutated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace (Zenletia.Common.Tools.ReplacerContext ctx)
            => PyEmit.Instance.CreateDoubleStarKvpairPair(ctx.Apply(Kvpair));

        /// <summary>
        /// Connects the generic factory to this node type. Error nodes come from the location or
        /// token constructors, and builders are seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory312 : Zenletia.Common.AST.Factory<PyDoubleStarKvpairPair, Builder> {
            protected override PyDoubleStarKvpairPair CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new PyDoubleStarKvpairPair(ref location);
            }
            protected override PyDoubleStarKvpairPair CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new PyDoubleStarKvpairPair(text);
            }
            public override Builder CreateBuilder(PyDoubleStarKvpairPair node) {
                return new PyDoubleStarKvpairPair.Builder(node);
            }
        }
        #endregion
        #region Serializer

        /// <summary>
        /// The Export attribute makes this serializer discoverable through MEF composition as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyDoubleStarKvpairPair> {
            public override long Key => PyDoubleStarKvpairPair.uniqueKey;
            protected override void WriteChildren(PyDoubleStarKvpairPair node, SerializerContext ctx) {
                // Writes the one child, which CreateObject reads back in the same position.
                ctx.Write(node.Kvpair); 
            }
            protected override PyDoubleStarKvpairPair CreateObject(SerializerContext ctx) {
                // The read value is cast to PyKvpair and passed to the filler constructor, so no
                // null validation is done on deserialization.
                return new PyDoubleStarKvpairPair(
                    (PyKvpair)ctx.Read()!,0);
            }
        } 
        #endregion
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyDoubleStarKvpairPair> {

            /// <summary>
            /// Holds either a value or a child builder for the pair. The accessor methods below all
            /// operate on this one field.
            /// </summary>
            Zenletia.Common.AST.BaseBuilder.Member<PyKvpair> kvpair;

            public Builder(PyDoubleStarKvpairPair? origin = null)
                : base(origin) {
                if (origin != null) {
                    // Copies the origin's pair so an unchanged builder reproduces the same child.
                    kvpair.Value = origin.Kvpair;
                }
            }

            public override int TypeId => PyConstants.DoubleStarKvpairPair;
            public PyKvpair Kvpair {
                get => kvpair.Value;
                // Null is rejected here, before SetValue marks the builder as modified.
                set => kvpair.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Kvpair)} value can't be null."), this);
            }
            public TBuilder GetKvpairBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : PyKvpair where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                // Obtains a child builder of the requested kind from the factory, bound to the
                // kvpair member by reference.
                return((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyKvpair, TNode, TBuilder>(factory, ref kvpair);
            }

            public void SetKvpairBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyKvpair {
                kvpair.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<PyKvpair> GetKvpairSlot() {
                // The static lambda returns a ref to the field, so the proxy reads and writes this
                // builder's storage directly.
                return BaseBuilder.CreateMemberProxy<PyDoubleStarKvpairPair.Builder, PyKvpair>(
                    this, static (builder) => ref builder.kvpair);
            }


            /// <summary>
            /// This builder ignores Origin and always emits a new node from the current member
            /// value.
            /// </summary>
            protected override PyDoubleStarKvpairPair BuildImpl() {
                try {
                    return PyEmit.Instance.DoubleStarKvpairPair(kvpair.GetValue());
                }
                catch (ArgumentNullException x) {
                    // An ArgumentNullException from a missing pair is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(x);
                }
            }
            
            

        }
        #endregion
    }

    /// <summary>
    /// Restrictions:
    /// - not contains null memmbers
    /// </summary>
    public class PyDoubleStarKvpairs  : PyCompound{

        #region Constant members
        /// <summary>
        /// Entries separated by PyComma tokens. This is the node's required child.
        /// </summary>
        public readonly Sequence<PyDoubleStarKvpair, PyComma> DoubleStarKvpairs;
        /// <summary>
        /// Optional trailing comma after the last entry.
        /// </summary>
        public readonly Option<PyComma> Comma;

        #region Factory & Serialization
        public const string NodeName = "DoubleStarKvpairs";
        private static Factory313? factory = null;
        private const long uniqueKey = 638309936253171570L; 
        #endregion
        #endregion

        #region Getters
        /// <summary>
        /// For an empty sequence, FirstOrDefault yields null despite the non-null annotation.
        /// </summary>
        public override string GetName() => GetNames().FirstOrDefault()!;
        /// <summary>
        /// One name per entry, in sequence order, each taken from the entry's own GetName.
        /// </summary>
        public override string[] GetNames() => DoubleStarKvpairs.Select(d => d.GetName()).ToArray();
        #endregion

        #region Constructors
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairs(Sequence<PyDoubleStarKvpair, PyComma> doubleStarKvpairs, Option<PyComma> comma):
            this(MemberValidation(doubleStarKvpairs)? doubleStarKvpairs : default!, comma,0) {}
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<PyDoubleStarKvpair, PyComma> doubleStarKvpairs) {
            // Unlike the pair node, NodeName is reported as the parameter name. Only the sequence
            // is checked; an empty Option comma is allowed.
            string? argWithNull = doubleStarKvpairs == null ? NodeName : null;
            if (argWithNull!=null)
            {
                throw new ArgumentNullException(argWithNull, $"PyDoubleStarKvpairs must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairs(Sequence<PyDoubleStarKvpair, PyComma> doubleStarKvpairs, Option<PyComma> comma, int __filler)
            :base(0) {
            // Non-validating path, used by the serializer.
            this.DoubleStarKvpairs = doubleStarKvpairs;
            this.Comma = comma;
        }
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairs(Sequence<PyDoubleStarKvpair, PyComma> doubleStarKvpairs, Option<PyComma> comma, ref Zenletia.Common.AST.LocationInfo locationInfo):
            this(ref locationInfo, MemberValidation(doubleStarKvpairs)? doubleStarKvpairs : default!, comma) {}       
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairs(ref Zenletia.Common.AST.LocationInfo locationInfo, Sequence<PyDoubleStarKvpair, PyComma> doubleStarKvpairs, Option<PyComma> comma)
            :base(ref locationInfo, false) {
            this.DoubleStarKvpairs = doubleStarKvpairs;
            this.Comma = comma;
        }
        
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairs(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            :base(ref locationInfo, isError) {
        }
        [ExcludeFromCodeCoverage]
        protected internal PyDoubleStarKvpairs(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            :base(text) {
        }
        [ExcludeFromCodeCoverage]
        protected internal PyDoubleStarKvpairs(ref Zenletia.Common.AST.LocationInfo locationInfo)
            :base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairs(Zenletia.Common.AST.PlainAtom node)
            :base(node){
        }
        #endregion
        #region Compound overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.DoubleStarKvpairs;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Slot 0 is the whole sequence and slot 1 is the optional comma. Each fills the slot
            // itself, and any index above 1 throws.
            if(index == 0) return DoubleStarKvpairs.Fill(ref slot);
            if(index == 1) return Comma.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        #endregion

        #region Factory implementations
        [ExcludeFromCodeCoverage]
        public static Factory<PyDoubleStarKvpairs, PyDoubleStarKvpairs.Builder> Factory => PyDoubleStarKvpairs.factory ??= new Factory313();

        [ExcludeFromCodeCoverage]
        public PyDoubleStarKvpairs Copy(Sequence<PyDoubleStarKvpair, PyComma>? doubleStarKvpairs = null,bool? comma = null,ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // comma is tri-state. null keeps the current Comma, true creates a fresh comma token
            // with default comments, and false makes it empty. For example, Copy(comma: false) on
            // "**a, **b," drops the trailing comma and keeps both entries.
            var result = PyEmit.Instance.CreateDoubleStarKvpairs(doubleStarKvpairs ?? DoubleStarKvpairs,comma.HasValue?comma.Value? PyEmit.Instance.Comma(default(Comments)):Zenletia.Common.AST.Option.Empty:Comma);   
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace (Zenletia.Common.Tools.ReplacerContext ctx)
            => PyEmit.Instance.CreateDoubleStarKvpairs(ctx.Apply(DoubleStarKvpairs),ctx.Apply(Comma));

        [ExcludeFromCodeCoverage]
        private class Factory313 : Zenletia.Common.AST.Factory<PyDoubleStarKvpairs, Builder> {
            /// <summary>
            /// Error nodes leave both children unset.
            /// </summary>
            protected override PyDoubleStarKvpairs CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new PyDoubleStarKvpairs(ref location);
            }
            protected override PyDoubleStarKvpairs CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new PyDoubleStarKvpairs(text);
            }
            public override Builder CreateBuilder(PyDoubleStarKvpairs node) {
                return new PyDoubleStarKvpairs.Builder(node);
            }
        }
        #endregion
        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyDoubleStarKvpairs> {
            public override long Key => PyDoubleStarKvpairs.uniqueKey;
            /// <summary>
            /// Order matters: the sequence is written first, then the comma, matching the read
            /// order in CreateObject.
            /// </summary>
            protected override void WriteChildren(PyDoubleStarKvpairs node, SerializerContext ctx) {
                node.DoubleStarKvpairs.Serialize(ctx);
                node.Comma.Serialize(ctx);
            }
            protected override PyDoubleStarKvpairs CreateObject(SerializerContext ctx) {
                // Reads the sequence and then the option, exactly as WriteChildren wrote them.
                return new PyDoubleStarKvpairs(
                    Zenletia.Common.AST.Sequence<PyDoubleStarKvpair, PyComma>.Read(ctx),
                        Option<PyComma>.Read(ctx),0);
            }
        } 
        #endregion
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyDoubleStarKvpairs> {

            /// <summary>
            /// The plain sequence value. When doubleStarKvpairsBuilder exists, that builder's
            /// result is used instead.
            /// </summary>
            private Sequence<PyDoubleStarKvpair, PyComma>? doubleStarKvpairs;
            private SequenceBuilder<PyDoubleStarKvpair, PyComma>? doubleStarKvpairsBuilder = null;
            /// <summary>
            /// null means "unchanged", which is how BuildImpl and Copy treat it.
            /// </summary>
            private bool? comma;

            public Builder(PyDoubleStarKvpairs? origin = null)
                : base(origin) {
                if (origin != null) {
                    this.doubleStarKvpairs = origin.DoubleStarKvpairs;
                    // Set to true only when the origin has a trailing comma. Otherwise it stays
                    // null, and a copy keeps the origin's empty comma.
                    if(origin.Comma.HasValue) comma = origin.Comma.HasValue;
                }
            }

            public override int TypeId => PyConstants.DoubleStarKvpairs;
            /// <summary>
            /// Created on first access from the current sequence and kept. From then on, BuildImpl
            /// prefers its Build result over doubleStarKvpairs.
            /// </summary>
            public SequenceBuilder<PyDoubleStarKvpair, PyComma> DoubleStarKvpairsBuilder
                 => doubleStarKvpairsBuilder ?? (doubleStarKvpairsBuilder = CreateSequenceBuilder(doubleStarKvpairs));
            public Sequence<PyDoubleStarKvpair, PyComma>? DoubleStarKvpairs {
                get => doubleStarKvpairs;
                // Assigning a sequence discards any existing sequence builder, so earlier builder
                // edits cannot override the new value.
                set {
                    doubleStarKvpairs = value;
                    SetModified();
                    doubleStarKvpairsBuilder = null;
                }
            }
            public bool? Comma {
                get => comma;
                set {
                    comma=value;
                    SetModified(); }
            }


            /// <summary>
            /// With an Origin, the node is copied: a null sequence falls back to the origin's
            /// entries, and a null comma keeps its comma.
            /// </summary>
            protected override PyDoubleStarKvpairs BuildImpl() {
                if (Origin!=null)
                {
                    return Origin.Copy(doubleStarKvpairsBuilder?.Build() ?? doubleStarKvpairs,comma: comma, trackerTokenSource: CopyTrackerToken);
                }
                try {
                    // Without an Origin, a missing sequence makes PyEmit throw. That exception is
                    // converted below, and the builder's Comments are attached to the new node.
                    return PyEmit.Instance.DoubleStarKvpairs(doubleStarKvpairsBuilder?.Build() ?? doubleStarKvpairs,comma, Comments);
                }
                catch (ArgumentNullException x) {
                    throw GetMissingMemberException(x);
                }
            }
            

        }



        #endregion
    }

}
