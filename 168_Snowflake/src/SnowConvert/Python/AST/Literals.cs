/*
 * Defines immutable syntax-tree nodes for a Python dictionary literal (`PyDict`) and for its
 * `**expression` entry (`PyDoubleStarKvpairDoubleFExpr`), under the abstract base
 * `PyDoubleStarKvpair`. Nodes are created through validating constructors, which reject null
 * required members, or through unvalidated filler and error-node constructors. Each node exposes
 * its children as numbered slots for generic traversal. `Copy` and `Replace` rebuild a node
 * through `PyEmit`. A per-type serializer writes and reads the children in the same slot order,
 * keyed by a fixed long. A mutable nested `Builder` collects child values or child builders, and
 * `BuildImpl` either copies from its origin node or emits a fresh node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using JetBrains.Annotations;
using static Snowflake.SnowConvert.Python.AST.PyConstants;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// It represents a dictionary.
    /// </summary>
    /// <remarks>
    /// <code language="ANTLR">
    ///     Dict: Lbrace doubleStarKvpairs? Rbrace;
    /// </code>
    /// <see cref="PyPythonParser.DictContext"/>
    /// </remarks>
    public class PyDict : PyCompound
    {
        /// <summary>
        /// Cached factory instance, null until the `Factory` property first reads it and creates a
        /// `Factory310`.
        /// </summary>
        private static PyDict.Factory310 factory;

        /// <summary>
        /// Key that `Serializer.Key` reports for this node type; it must stay different from the
        /// key of every other node type in this file, such as the kvpair's key further down.
        /// </summary>
        private const long uniqueKey = 638309936253168380L;

        public readonly PyPunctuator Lbrace;

        /// <summary>
        /// Optional contents of the braces; an Option without a value stands for an empty literal
        /// such as `{}`.
        /// </summary>
        public readonly Option<PyDoubleStarKvpairs> DoubleStarKvpairs;

        public readonly PyPunctuator Rbrace;

        /// <summary>
        /// Hides the base class `NodeName` with `new`, so the value seen depends on the static type
        /// used to reach it.
        /// </summary>
        public new const string NodeName = "Dict";

        /// <summary>
        /// Runs `MemberValidation` inside the `this(...)` argument list, so the null check happens
        /// before any field is assigned. The conditional always yields `lbrace`, because validation
        /// either returns true or throws. The trailing 0 selects the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDict(PyPunctuator lbrace, Option<PyDoubleStarKvpairs> doubleStarKvpairs, PyPunctuator rbrace)
            : this(MemberValidation(lbrace, rbrace) ? lbrace : default,
               doubleStarKvpairs,
               rbrace, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lbrace, PyPunctuator rbrace)
        {
            // Lbrace is checked before Rbrace, so when both are null the exception names Lbrace.
            // `DoubleStarKvpairs` is not checked because it is an Option.
            var missingParamName = lbrace == null ? nameof(Lbrace)
                : rbrace == null ? nameof(Rbrace)
                : null;

            if (missingParamName != null) throw new System.ArgumentNullException(missingParamName, $"PyDict must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the fields with no null check. The serializer's `CreateObject` uses this
        /// overload, so deserialized nodes skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDict(PyPunctuator lbrace, Option<PyDoubleStarKvpairs> doubleStarKvpairs, PyPunctuator rbrace, int __filler) : base(0)
        {
            this.Lbrace = lbrace;
            this.DoubleStarKvpairs = doubleStarKvpairs;
            this.Rbrace = rbrace;
        }

        /// <summary>
        /// Same validation as the filler path; in addition, the source location goes to the base by
        /// ref, with `isError` false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDict(PyPunctuator lbrace, Option<PyDoubleStarKvpairs> doubleStarKvpairs, PyPunctuator rbrace, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lbrace, rbrace) ? lbrace : default,
                doubleStarKvpairs,
                rbrace)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDict(ref LocationInfo locationInfo, PyPunctuator lbrace, Option<PyDoubleStarKvpairs> doubleStarKvpairs, PyPunctuator rbrace) : base(ref locationInfo, false)
        {
            this.Lbrace = lbrace;
            this.DoubleStarKvpairs = doubleStarKvpairs;
            this.Rbrace = rbrace;
        }

        /// <summary>
        /// Error-node constructor: the fields keep their default null or empty values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDict(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text; `Factory310` uses it when parsing cannot produce the
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyDict(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node anchored at a location, with `isError` forced to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyDict(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDict(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Must equal `Builder.TypeId`, so a builder and the nodes it produces report the same
            // type.
            get { return PyConstants.Dict; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is 0 Lbrace, 1 contents, 2 Rbrace. It matches `SlotCount` of 3 and the
            // serializer's write order, and any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(this.Lbrace);
                // The Option fills the slot itself, which lets an absent value be represented
                // without a null child.
                case 1: return this.DoubleStarKvpairs.Fill(ref slot);
                case 2: return slot.Fill(this.Rbrace);
                default: throw new System.ArgumentException($"Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public new static Factory<PyDict, Builder> Factory
        {
            get { return factory ?? (factory = new Factory310()); }
        }

        /// <summary>
        /// The nullable Option tells "not given" apart from "given": null keeps the current
        /// contents, while any Option, including one with no value, replaces them. Example:
        /// `Copy()` keeps the contents, and `Copy(x)` swaps them for `x`. Both braces always come
        /// from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDict Copy(Option<PyDoubleStarKvpairs>? doubleStarKvpairs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var p = PyEmit.Instance.CreateDict(
                this.Lbrace,
                doubleStarKvpairs != null ? doubleStarKvpairs.Value : this.DoubleStarKvpairs,
                this.Rbrace);
            // Links the new node to this one through `TrackCopy`, passing the token source as
            // given, which may be null.
            this.TrackCopy(p, trackerTokenSource);
            return p;
        }

        [ExcludeFromCodeCoverage, ContractAnnotation("ctx:notnull=>notnull")]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to every child in slot order, then rebuilds the node
            // from the results; `ctx.Apply` on the Option handles the absent case.
            return PyEmit.Instance.CreateDict(
                ctx.Apply<PyPunctuator>(this.Lbrace),
                ctx.Apply<PyDoubleStarKvpairs>(this.DoubleStarKvpairs),
                ctx.Apply<PyPunctuator>(this.Rbrace)
           );
        }

        [ExcludeFromCodeCoverage]
        private class Factory310 : Factory<PyDict, Builder>
        {
            /// <summary>
            /// Factory hooks route error-node creation to the error constructors above.
            /// </summary>
            protected override PyDict CreateErrorNode(ref LocationInfo location)
            {
                return new PyDict(ref location);
            }

            protected override PyDict CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyDict(text);
            }

            /// <summary>
            /// The builder is seeded from an existing node, so building it later goes through
            /// `Copy` on that origin.
            /// </summary>
            public override PyDict.Builder CreateBuilder(PyDict node)
            {
                return new PyDict.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyDict>
        {
            public override long Key
            {
                get { return PyDict.uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in `CreateObject`; swapping either side
            /// would feed a brace into the Option read.
            /// </summary>
            protected override void WriteChildren(PyDict node, SerializerContext ctx)
            {
                ctx.Write<PyPunctuator>(node.Lbrace);
                node.DoubleStarKvpairs.Serialize(ctx);
                ctx.Write<PyPunctuator>(node.Rbrace);
            }

            protected override PyDict CreateObject(SerializerContext ctx)
            {
                // Reads the children back in write order and uses the filler overload, so no null
                // validation runs on deserialized data.
                return new PyDict(
                    (PyPunctuator)ctx.Read(),
                    Option<PyDoubleStarKvpairs>.Read(ctx),
                    (PyPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyDict>
        {
            /// <summary>
            /// Only the optional contents are a builder member. The braces are not editable here;
            /// `BuildImpl` takes them from the origin or leaves them to `PyEmit.Dict`.
            /// </summary>
            private Member<PyDoubleStarKvpairs> doubleStarKvpairs;

            public Builder(PyDict origin = null) : base(origin)
            {
                if(origin != null)
                {
                    // Copies the contents only when present; otherwise the member keeps its
                    // default state.
                    if (origin.DoubleStarKvpairs.HasValue)
                    {
                        doubleStarKvpairs.Value = origin.DoubleStarKvpairs.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return PyConstants.Dict; }
            }

            public PyDoubleStarKvpairs DoubleStarKvpairs
            {
                get { return this.doubleStarKvpairs.Value; }
                // Unlike the kvpair builder's `FExpr` setter, this one accepts null, since the
                // contents are optional.
                set { this.doubleStarKvpairs.SetValue(value, this); }
            }

            /// <summary>
            /// <See cref="DoubleStarKvpairs"/>
            /// </summary>
            /// <remarks>
            ///      doubleStarKvpairs?: (DoubleStarKvpairDoubleFExpr | DoubleStarKvpairPowerExpr) (Comma doubleStarKvpairs)*
            /// </remarks>
            public TBuilder GetDoubleStarKvpairsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDoubleStarKvpairs where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((IBaseBuilder)this).GetBuilder<PyDoubleStarKvpairs, TNode, TBuilder>(factory, ref doubleStarKvpairs);

            /// <summary>
            /// <See cref="DoubleStarKvpairs"/>
            /// </summary>
            /// <remarks>
            ///      doubleStarKvpairs?: (DoubleStarKvpairDoubleFExpr | DoubleStarKvpairPowerExpr) (Comma doubleStarKvpairs)*
            /// </remarks>
            public PyDoubleStarKvpairs.Builder GetDoubleStarKvpairsBuilder() =>
                GetDoubleStarKvpairsBuilder<PyDoubleStarKvpairs, PyDoubleStarKvpairs.Builder>(PyDoubleStarKvpairs.Factory);

            /// <summary>
            /// <See cref="DoubleStarKvpairs"/>
            /// </summary>
            /// <remarks>
            ///      doubleStarKvpairs?: (DoubleStarKvpairDoubleFExpr | DoubleStarKvpairPowerExpr) (Comma doubleStarKvpairs)*
            /// </remarks>
            public void SetDoubleStarKvpairsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDoubleStarKvpairs =>
                doubleStarKvpairs.SetBuilder(builder, this);

            /// <summary>
            /// <See cref="DoubleStarKvpairs"/>
            /// </summary>
            /// <remarks>
            ///      doubleStarKvpairs?: (DoubleStarKvpairDoubleFExpr | DoubleStarKvpairPowerExpr) (Comma doubleStarKvpairs)*
            /// </remarks>
            public MemberProxy<PyDoubleStarKvpairs> GetDoubleStarKvpairsSlot() => CreateMemberProxy<PyDict.Builder, PyDoubleStarKvpairs>(this, builder => ref builder.doubleStarKvpairs);

            /// <summary>
            /// A child builder takes precedence over a stored value. If
            /// `GetDoubleStarKvpairsBuilder` was used and its `Build` returns a node, that node
            /// wins; otherwise `Value` is used.
            /// </summary>
            protected override PyDict BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the result is a `Copy` that keeps the origin's braces and
                    // records the copy through the builder's tracker token.
                    return this.Origin.Copy(
                    doubleStarKvpairs: this.doubleStarKvpairs.Builder?.Build() ?? this.doubleStarKvpairs.Value,
                    trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, `PyEmit.Dict` creates the node and receives the
                        // builder's comments, which the origin path does not pass.
                        return PyEmit.Instance.Dict(doubleStarKvpairs: this.doubleStarKvpairs.Builder?.Build() ?? this.doubleStarKvpairs.Value, comments: this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // Converts a null-member failure into the builder's missing-member
                        // exception.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// The name comes from the contents; an empty dictionary has no name and yields null.
        /// </summary>
        public override string GetName() => DoubleStarKvpairs.HasValue ? DoubleStarKvpairs.Value.GetName() : null;
    }

    /// <summary>
    /// It's an abstract rule: DoubleStarKvpair.
    /// </summary>
    /// <remarks>
    /// <code language="ANTLR">
    /// DoubleStarKvpair
    ///  : DoubleStarKvpairDoubleFExpr
    ///  | DoubleStarKvpairPowerExpr
    ///  ;
    /// </code>
    /// <see cref="PyPythonParser.DoubleStarKvpairContext"/>
    /// </remarks>
    public abstract class PyDoubleStarKvpair : PyCompound
    {
        public new const string NodeName = "DoubleStarKvpair";
        /// <summary>
        /// The filler overload passes 0 to the base, matching the unvalidated construction path
        /// used by subclasses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpair(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpair(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpair(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpair(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpair(PlainAtom node) : base(node)
        {
        }
    }

    /// <summary>
    /// It represents the rule: DoubleStarKvpairDoubleFExpr.
    /// </summary>
    /// <remarks>
    /// <code language="ANTLR">
    /// DoubleStarKvpairDoubleFExpr: DoubleStar FExpr;
    /// </code>
    /// <see cref="PyPythonParser.DoubleStarKvpairDoubleFExprContext"/>
    /// </remarks>
    public class PyDoubleStarKvpairDoubleFExpr : PyDoubleStarKvpair
    {
        /// <summary>
        /// Cached factory, created on the first read of `Factory`.
        /// </summary>
        private static PyDoubleStarKvpairDoubleFExpr.Factory311 factory;

        /// <summary>
        /// Serialization key for this node type; it differs from `PyDict`'s key.
        /// </summary>
        private const long uniqueKey = 638309936253169580L;

        /// <summary>
        /// The `**` operator token; it is required and checked by `MemberValidation`.
        /// </summary>
        public readonly PyOperator DoubleStar;

        /// <summary>
        /// The expression being unpacked; it is required as well.
        /// </summary>
        public readonly PyFExpr FExpr;

        public new const string NodeName = "DoubleStarKvpairDoubleFExpr";

        /// <summary>
        /// The name is taken from the unpacked expression.
        /// </summary>
        public override string GetName() => FExpr.GetName();

        /// <summary>
        /// Validates before delegating to the filler overload; the conditional always yields
        /// `doubleStar` when it returns at all.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairDoubleFExpr(PyOperator doubleStar, PyFExpr fExpr)
            : this(MemberValidation(doubleStar, fExpr) ? doubleStar : default,
               fExpr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyOperator doubleStar, PyFExpr fExpr)
        {
            // DoubleStar is checked first, so when both members are null the exception names
            // DoubleStar.
            var missingParamName = doubleStar == null ? nameof(DoubleStar)
                : fExpr == null ? nameof(FExpr)
                : null;

            if (missingParamName != null) throw new System.ArgumentNullException(missingParamName, $"PyDoubleStarKvpairDoubleFExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated assignment, used by `CreateObject` during deserialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairDoubleFExpr(PyOperator doubleStar, PyFExpr fExpr, int __filler) : base(0)
        {
            this.DoubleStar = doubleStar;
            this.FExpr = fExpr;
        }

        /// <summary>
        /// Validates, then passes the location by ref to the base with `isError` false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairDoubleFExpr(PyOperator doubleStar, PyFExpr fExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(doubleStar, fExpr) ? doubleStar : default,
                fExpr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairDoubleFExpr(ref LocationInfo locationInfo, PyOperator doubleStar, PyFExpr fExpr) : base(ref locationInfo, false)
        {
            this.DoubleStar = doubleStar;
            this.FExpr = fExpr;
        }

        /// <summary>
        /// Error-node constructors leave both members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairDoubleFExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyDoubleStarKvpairDoubleFExpr(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyDoubleStarKvpairDoubleFExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyDoubleStarKvpairDoubleFExpr(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Must equal `Builder.TypeId`.
            get { return PyConstants.DoubleStarKvpairDoubleFExpr; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the operator and slot 1 the expression, matching `SlotCount` of 2 and the
            // serializer order; index 2 or above throws.
            switch (index)
            {
                case 0: return slot.Fill(this.DoubleStar);
                case 1: return slot.Fill(this.FExpr);
                default: throw new System.ArgumentException($"Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public new static Factory<PyDoubleStarKvpairDoubleFExpr, PyDoubleStarKvpairDoubleFExpr.Builder> Factory
        {
            get { return factory ?? (factory = new PyDoubleStarKvpairDoubleFExpr.Factory311()); }
        }

        /// <summary>
        /// A null `fExpr` keeps the current expression, so this method cannot clear it. The
        /// operator token is always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDoubleStarKvpairDoubleFExpr Copy(PyFExpr fExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var p = PyEmit.Instance.CreateDoubleStarKvpairDoubleFExpr(
                this.DoubleStar,
                fExpr ?? this.FExpr);
            this.TrackCopy(p, trackerTokenSource);
            return p;
        }

        [ExcludeFromCodeCoverage, ContractAnnotation("ctx:notnull=>notnull")]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from each child after the context has been applied, in slot order.
            return PyEmit.Instance.CreateDoubleStarKvpairDoubleFExpr(
                ctx.Apply<PyOperator>(this.DoubleStar),
                ctx.Apply<PyFExpr>(this.FExpr)
           );
        }

        [ExcludeFromCodeCoverage]
        private class Factory311 : Factory<PyDoubleStarKvpairDoubleFExpr, PyDoubleStarKvpairDoubleFExpr.Builder>
        {
            /// <summary>
            /// Error-node hooks used by the generic factory machinery.
            /// </summary>
            protected override PyDoubleStarKvpairDoubleFExpr CreateErrorNode(ref LocationInfo location)
            {
                return new PyDoubleStarKvpairDoubleFExpr(ref location);
            }

            protected override PyDoubleStarKvpairDoubleFExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyDoubleStarKvpairDoubleFExpr(text);
            }

            public override PyDoubleStarKvpairDoubleFExpr.Builder CreateBuilder(PyDoubleStarKvpairDoubleFExpr node)
            {
                return new PyDoubleStarKvpairDoubleFExpr.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyDoubleStarKvpairDoubleFExpr>
        {
            public override long Key
            {
                get { return PyDoubleStarKvpairDoubleFExpr.uniqueKey; }
            }

            /// <summary>
            /// The operator is written before the expression; `CreateObject` must read in the same
            /// order.
            /// </summary>
            protected override void WriteChildren(PyDoubleStarKvpairDoubleFExpr node, SerializerContext ctx)
            {
                ctx.Write<PyOperator>(node.DoubleStar);
                ctx.Write<PyFExpr>(node.FExpr);
            }

            protected override PyDoubleStarKvpairDoubleFExpr CreateObject(SerializerContext ctx)
            {
                // Casts each read object to the expected child type and uses the unvalidated
                // filler overload.
                return new PyDoubleStarKvpairDoubleFExpr(
                    (PyOperator)ctx.Read(),
                    (PyFExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyDoubleStarKvpairDoubleFExpr>
        {
            /// <summary>
            /// Only `FExpr` is editable; the operator comes from the origin or from `PyEmit`.
            /// </summary>
            private Member<PyFExpr> fExpr;

            public Builder(PyDoubleStarKvpairDoubleFExpr origin = null) : base(origin)
            {
                if(origin != null)
                {
                    // Copied unconditionally, because a valid origin always has an expression.
                    this.fExpr.Value = origin.FExpr;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.DoubleStarKvpairDoubleFExpr; }
            }

            public PyFExpr FExpr
            {
                get { return this.fExpr.Value; }
                // Rejects null at once, because `FExpr` is a required member.
                set { this.fExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"FExpr value can't be null."), this); }
            }

            /// <summary>
            /// <See cref="FExpr"/>
            /// </summary>
            public TBuilder GetFExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyFExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((IBaseBuilder)this).GetBuilder<PyFExpr, TNode, TBuilder>(factory, ref fExpr);

            /// <summary>
            /// <See cref="FExpr"/>
            /// </summary>
            public void SetFExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFExpr =>
                fExpr.SetBuilder(builder, this);

            /// <summary>
            /// <See cref="FExpr"/>
            /// </summary>
            public MemberProxy<PyFExpr> GetFExprSlot() => CreateMemberProxy<PyDoubleStarKvpairDoubleFExpr.Builder, PyFExpr>(this, builder => ref builder.fExpr);

            /// <summary>
            /// With an origin, a null result from `GetValue` falls through `Copy`'s `??` and keeps
            /// the origin's expression. Without one, the value goes to `PyEmit`, and a null-member
            /// failure is reported as a missing-member exception.
            /// </summary>
            protected override PyDoubleStarKvpairDoubleFExpr BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                    fExpr: this.fExpr.GetValue(),
                    trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // The builder's comments are attached only on this no-origin path.
                        return PyEmit.Instance.DoubleStarKvpairDoubleFExpr(fExpr: this.fExpr.GetValue(), comments: this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
