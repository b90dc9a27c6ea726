using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    /// <summary>
    /// ArgsExprs AST node type.
    /// <para>Valid children node types:</para>
    /// <para><see cref="PyArgExpr"/></para>
    /// <para><see cref="PyComma"/></para>
    /// <para><see cref="PyCommaKwargs"/></para>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PyArgsExprs : PyArgs
    {
        /// <summary>
        /// Name of this node type.
        /// </summary>
        public new const string NodeName = "ArgsExprs";

        /// <summary>
        /// <inheritdoc cref="Sequence{TItem, TSeparator}"/>
        /// </summary>
        public readonly Sequence<PyArgExpr, PyComma> ArgExprs;
        /// <summary>
        /// <inheritdoc cref="Option{T}"/>
        /// </summary>
        public readonly Option<PyCommaKwargs> CommaKwargs;

        /// <summary>
        /// Creates a new <see cref="PyArgsExprs"/> node instance.
        /// <para>Note: The node instance shouldn't be used prior to the initialisation of its parent</para>
        /// </summary>
        internal PyArgsExprs(Sequence<PyArgExpr, PyComma> argExprs, Option<PyCommaKwargs> commaKwargs)
            : this(MemberValidation(argExprs) ? argExprs : null, commaKwargs, 0)
        {
        }

        /// <summary>
        /// Only ArgExprs is checked, because CommaKwargs is an Option and may legitimately be
        /// empty. Returns true so the call can sit inside a constructor initializer, which cannot
        /// hold statements; a null member throws instead of ever yielding false.
        /// </summary>
        private static bool MemberValidation(Sequence<PyArgExpr, PyComma> argExprs)
        {
            string missing = null;
            if (argExprs == null) missing = "ArgExprs";
            if (missing != null)
                throw new System.ArgumentNullException(missing, $"{"PyArgsExprs"} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only makes this signature distinct from the public one; this overload
        /// skips member validation, so the serializer can rebuild a node with whatever members were
        /// read from the stream.
        /// </summary>
        protected PyArgsExprs(Sequence<PyArgExpr, PyComma> argExprs, Option<PyCommaKwargs> commaKwargs, int __filler)
            : base(0)
        {
            this.ArgExprs = argExprs;
            this.CommaKwargs = commaKwargs;
        }

        internal PyArgsExprs(Sequence<PyArgExpr, PyComma> argExprs, Option<PyCommaKwargs> commaKwargs, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                  MemberValidation(argExprs) ? argExprs : null, commaKwargs)
        {
        }
        protected PyArgsExprs(ref LocationInfo locationInfo, Sequence<PyArgExpr, PyComma> argExprs, Option<PyCommaKwargs> commaKwargs)
            : base(ref locationInfo, false)
        {
            this.ArgExprs = argExprs;
            this.CommaKwargs = commaKwargs;
        }
        protected PyArgsExprs(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        protected internal PyArgsExprs(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        protected internal PyArgsExprs(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        protected PyArgsExprs(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType { get => PyConstants.ArgsExprs; }

        /// <summary>
        /// Slot 0 is the argument sequence and slot 1 the optional trailing keyword arguments; this
        /// order must agree with SlotCount and with the child order the serializer writes.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return ArgExprs.Fill(ref slot);
            if (index == 1)
                return CommaKwargs.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }
        protected override int SlotCount { get => 2; }
        private static NodeFactory factory;
        /// <summary>
        /// The serializer exports this key to identify the node type in the stream; changing it
        /// stops earlier serialized data from matching this type, and it must differ from the keys
        /// of other node types.
        /// </summary>
        private const long uniqueKey = 637822425832074441;

        /// <summary>
        /// PyArgsExprs's node type <see cref="Factory"/> instance.
        /// </summary>
        public static Factory<PyArgsExprs, Builder> Factory
        {
            // Lazy creation without locking: two threads racing here may each build a factory, and
            // both are equivalent, so whichever write wins is used.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Returns this instance if it is immutable, or a copy otherwise.
        /// <para>If both optional parameters are null this method returns this instance, otherwise
        /// a copy of this node is returned. In such case, the values provided in the optional
        /// parameters are going to be use for the copy instead of the original values.</para>
        /// </summary>
        public PyArgsExprs Copy(Sequence<PyArgExpr, PyComma> argExprs = null, Option<PyCommaKwargs>? commaKwargs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null commaKwargs means keep the current value, so a caller who wants to clear it
            // passes an empty Option rather than null. Both constructor paths go through the
            // emitter, so the copy is validated like any new node.
            var copy = PyEmit.Instance.CreateArgsExprs(
                   argExprs ?? this.ArgExprs,
                   commaKwargs != null ? commaKwargs.Value : this.CommaKwargs);
            // Records the link between this node and its copy through the optional token source,
            // so later tools can trace where a copy came from.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer's context is applied to each child in slot order, and the node is
            // rebuilt through the emitter rather than mutated, since the members are readonly.
            return PyEmit.Instance.CreateArgsExprs(
                   ctx.Apply<PyArgExpr, PyComma>(this.ArgExprs),
                   ctx.Apply<PyCommaKwargs>(this.CommaKwargs));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyArgsExprs, Builder>
        {
            /// <summary>
            /// Error nodes carry only a location or raw text, with no members, so they bypass
            /// member validation.
            /// </summary>
            protected override PyArgsExprs CreateErrorNode(ref LocationInfo location)
                => new PyArgsExprs(ref location);
            protected override PyArgsExprs CreateErrorNode(Sequence<PlainAtom> text)
                => new PyArgsExprs(text);
            public override Builder CreateBuilder(PyArgsExprs node) => new Builder(node);
        }

        /// <summary>
        /// PyArgsExprs's node type serializer.
        /// <para>It serializes this node's children according to its structure.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyArgsExprs>
        {
            public override long Key { get => uniqueKey; }

            /// <summary>
            /// Writes the node's fields into the output stream.
            /// </summary>
            protected override void WriteChildren(PyArgsExprs node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.ArgExprs.Serialize(ctx);
                node.CommaKwargs.Serialize(ctx);
            }
            /// <summary>
            /// Creates the node's instance.
            /// </summary>
            protected override PyArgsExprs CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The reads must follow the same order WriteChildren used: the ArgExprs sequence
                // first, then the optional CommaKwargs, or the stream is misread.
                var theNode = new PyArgsExprs(
                  Sequence<PyArgExpr, PyComma>.Read(ctx),
                  Option<PyCommaKwargs>.Read(ctx),
                  0);
                return theNode;
            }
        }

        /// <summary>
        /// PyArgsExprs's node type builder.
        /// <para>If <see cref="Zenletia.Common.AST.BaseBuilder.Origin"/> is not <b>null</b> (<see cref="CompoundBuilder{TNode}.Build(ICopyTrackerTokenSource)"/> is being used) the members not modified in the builder
        /// are copied from this <see cref="Zenletia.Common.AST.BaseBuilder.Origin"/>. Otherwise (<see cref="CompoundBuilder{TNode}.Build()"/> was used), all members must be set before building the snippet.</para>/// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyArgsExprs>
        {
            private Sequence<PyArgExpr, PyComma> argExprs;
            private SequenceBuilder<PyArgExpr, PyComma> argExprsBuilder;
            private BaseBuilder.Member<PyCommaKwargs> commaKwargs;

            public Builder(PyArgsExprs origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // The sequence is held as a plain value and a sequence builder is only created
                    // on demand, so unmodified builders keep the origin's sequence as is.
                    this.argExprs = origin.ArgExprs;
                    // An empty Option in the origin leaves the member unset, which BuildImpl later
                    // wraps back into an Option.
                    if (origin.CommaKwargs.HasValue)
                        commaKwargs.Value = origin.CommaKwargs.Value;
                }
            }
            public override int TypeId { get => PyConstants.ArgsExprs; }

            public SequenceBuilder<PyArgExpr, PyComma> ArgExprsBuilder
            {
                // Created on first use from the current sequence; once it exists, BuildImpl builds
                // from it and ignores the plain field.
                get => argExprsBuilder ?? (argExprsBuilder = CreateSequenceBuilder(argExprs));
            }

            /// <summary>
            /// <inheritdoc cref="CompoundBuilder{TNode}.Origin"/>
            /// </summary>
            public Sequence<PyArgExpr, PyComma> ArgExprs
            {
                get => argExprs;
                set
                {
                    argExprs = value;
                    SetModified();
                    // Dropping the sequence builder makes the newly assigned sequence win over
                    // edits made through an earlier builder.
                    argExprsBuilder = null;
                }
            }
            public PyCommaKwargs CommaKwargs
            {
                get => commaKwargs.Value;
                set
                {
                    // Unlike the required members in the other builders, null is accepted here
                    // because the trailing keyword arguments are optional.
                    commaKwargs.SetValue(value, this);
                }
            }
            public TBuilder GetCommaKwargsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyCommaKwargs
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyCommaKwargs, TNode, TBuilder>(factory, ref commaKwargs);
            public void SetCommaKwargsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyCommaKwargs
                => commaKwargs.SetBuilder(builder, this);
            public MemberProxy<PyCommaKwargs> GetCommaKwargsSlot()
                => CreateMemberProxy<Builder, PyCommaKwargs>(this, builder => ref builder.commaKwargs);

            /// <summary>
            /// <inheritdoc cref="CompoundBuilder{TNode}.Build"/>
            /// </summary>
            protected override PyArgsExprs BuildImpl()
            {
                // With an origin, unset members fall back to the origin's values through Copy;
                // without one, every required member must be set, and a null one surfaces as
                // ArgumentNullException.
                if (this.Origin != null)
                    return this.Origin.Copy(
                     argExprs: this.argExprsBuilder == null ? this.argExprs : this.argExprsBuilder.Build(),
                          commaKwargs: Zenletia.Common.AST.Option.New<PyCommaKwargs>(this.commaKwargs.Builder == null ? this.commaKwargs.Value : this.commaKwargs.Builder.Build()),
                   trackerTokenSource: CopyTrackerToken);
                else try
                {
                    return PyEmit.Instance.ArgsExprs(
                     argExprs: this.argExprsBuilder == null ? this.argExprs : this.argExprsBuilder.Build(),
                          commaKwargs: this.commaKwargs.Builder == null ? this.commaKwargs.Value : this.commaKwargs.Builder.Build());
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns the emitter's null-argument error into the builder's missing-member
                    // error, so the report names the builder member that was never set.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    /// <summary>
    /// ArgsKwargs AST node type.
    /// <para>Valid children node types:</para>
    /// <para><see cref="PyKwargs"/></para>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PyArgsKwargs : PyArgs
    {
        /// <summary>
        /// Name of this node type.
        /// </summary>
        public new const string NodeName = "ArgsKwargs";

        /// <summary>
        /// <inheritdoc cref="PyKwargs"/>
        /// </summary>
        public readonly PyKwargs Kwargs;

        /// <summary>
        /// Creates a new <see cref="PyArgsKwargs"/> node instance.
        /// <para>Note: The node instance shouldn't be used prior to the initialisation of its parent</para>
        /// </summary>
        internal PyArgsKwargs(PyKwargs kwargs)
            : this(MemberValidation(kwargs) ? kwargs : null, 0)
        {
        }

        private static bool MemberValidation(PyKwargs kwargs)
        {
            string missing = null;
            // Kwargs is the only member and is required; a null value throws before the node is
            // created.
            if (kwargs == null) missing = "Kwargs";
            if (missing != null)
                throw new System.ArgumentNullException(missing, $"{"PyArgsKwargs"} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated constructor used by the serializer; the int parameter only tells it apart
        /// from the validating overload.
        /// </summary>
        protected PyArgsKwargs(PyKwargs kwargs, int __filler)
            : base(0)
        {
            this.Kwargs = kwargs;
        }

        internal PyArgsKwargs(PyKwargs kwargs, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                  MemberValidation(kwargs) ? kwargs : null)
        {
        }
        protected PyArgsKwargs(ref LocationInfo locationInfo, PyKwargs kwargs)
            : base(ref locationInfo, false)
        {
            this.Kwargs = kwargs;
        }
        protected PyArgsKwargs(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        protected internal PyArgsKwargs(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        protected internal PyArgsKwargs(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        protected PyArgsKwargs(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType { get => PyConstants.ArgsKwargs; }

        protected override int GetSlot(int index, ref Slot slot)
        {
            // A single child, so 0 is the only valid index, matching SlotCount.
            if (index == 0)
                return slot.Fill(Kwargs);
            throw new System.ArgumentException("Index out of bounds");
        }
        protected override int SlotCount { get => 1; }
        private static NodeFactory factory;
        /// <summary>
        /// Stream key for this node type; it must stay stable and unique across node types.
        /// </summary>
        private const long uniqueKey = 637822425832084437;

        /// <summary>
        /// PyArgsKwargs's node type <see cref="Factory"/> instance.
        /// </summary>
        public static Factory<PyArgsKwargs, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Returns this instance if it is immutable, or a copy otherwise.
        /// <para>If both optional parameters are null this method returns this instance, otherwise
        /// a copy of this node is returned. In such case, the values provided in the optional
        /// parameters are going to be use for the copy instead of the original values.</para>
        /// </summary>
        public PyArgsKwargs Copy(PyKwargs kwargs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null kwargs keeps the current value, so Copy with no arguments rebuilds the node
            // with the same child.
            var copy = PyEmit.Instance.CreateArgsKwargs(
                   kwargs ?? this.Kwargs);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateArgsKwargs(
                   ctx.Apply(this.Kwargs));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyArgsKwargs, Builder>
        {
            protected override PyArgsKwargs CreateErrorNode(ref LocationInfo location)
                => new PyArgsKwargs(ref location);
            protected override PyArgsKwargs CreateErrorNode(Sequence<PlainAtom> text)
                => new PyArgsKwargs(text);
            public override Builder CreateBuilder(PyArgsKwargs node) => new Builder(node);
        }

        /// <summary>
        /// PyArgsKwargs's node type serializer.
        /// <para>It serializes this node's children according to its structure.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyArgsKwargs>
        {
            public override long Key { get => uniqueKey; }

            /// <summary>
            /// Writes the node's fields into the output stream.
            /// </summary>
            protected override void WriteChildren(PyArgsKwargs node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Kwargs);
            }
            /// <summary>
            /// Creates the node's instance.
            /// </summary>
            protected override PyArgsKwargs CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The cast fails if the stream holds a different node type at this position, which
                // would mean the reads do not match what WriteChildren wrote.
                var theNode = new PyArgsKwargs(
                  (PyKwargs)ctx.Read(),
                  0);
                return theNode;
            }
        }

        /// <summary>
        /// PyArgsKwargs's node type builder.
        /// <para>If <see cref="Zenletia.Common.AST.BaseBuilder.Origin"/> is not <b>null</b> (<see cref="CompoundBuilder{TNode}.Build(ICopyTrackerTokenSource)"/> is being used) the members not modified in the builder
        /// are copied from this <see cref="Zenletia.Common.AST.BaseBuilder.Origin"/>. Otherwise (<see cref="CompoundBuilder{TNode}.Build()"/> was used), all members must be set before building the snippet.</para>/// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyArgsKwargs>
        {
            private BaseBuilder.Member<PyKwargs> kwargs;

            public Builder(PyArgsKwargs origin = null) : base(origin)
            {
                if (origin != null)
                {
                    kwargs.Value = origin.Kwargs;
                }
            }
            public override int TypeId { get => PyConstants.ArgsKwargs; }

            public PyKwargs Kwargs
            {
                get => kwargs.Value;
                set
                {
                    // The builder rejects null at assignment time, rather than only when Build is
                    // called.
                    kwargs.SetValue(
                              value ?? throw new System.ArgumentNullException(nameof(value), "Kwargs value can't be null."),
                    this);
                }
            }
            public TBuilder GetKwargsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyKwargs
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyKwargs, TNode, TBuilder>(factory, ref kwargs);
            public void SetKwargsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyKwargs
                => kwargs.SetBuilder(builder, this);
            public MemberProxy<PyKwargs> GetKwargsSlot()
                => CreateMemberProxy<Builder, PyKwargs>(this, builder => ref builder.kwargs);

            /// <summary>
            /// <inheritdoc cref="CompoundBuilder{TNode}.Build"/>
            /// </summary>
            protected override PyArgsKwargs BuildImpl()
            {
                // The member's stored value or nested builder result is taken; with an origin, a
                // null value falls back to the origin's Kwargs through Copy.
                if (this.Origin != null)
                    return this.Origin.Copy(
                     kwargs: this.kwargs.GetValue(),
                   trackerTokenSource: CopyTrackerToken);
                else try
                {
                    return PyEmit.Instance.ArgsKwargs(
                     kwargs: this.kwargs.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    /// <summary>
    /// ArgStarExpr AST node type.
    /// <para>Valid children node types:</para>
    /// <para><see cref="PyStarredExpr"/></para>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PyArgStarExpr : PyArgExpr
    {
        /// <summary>
        /// Name of this node type.
        /// </summary>
        public new const string NodeName = "ArgStarExpr";

        /// <summary>
        /// <inheritdoc cref="PyStarredExpr"/>
        /// </summary>
        public readonly PyStarredExpr StarredExpr;

        /// <summary>
        /// Creates a new <see cref="PyArgStarExpr"/> node instance.
        /// <para>Note: The node instance shouldn't be used prior to the initialisation of its parent</para>
        /// </summary>
        internal PyArgStarExpr(PyStarredExpr starredExpr)
            : this(MemberValidation(starredExpr) ? starredExpr : null, 0)
        {
        }

        private static bool MemberValidation(PyStarredExpr starredExpr)
        {
            string missing = null;
            // The starred expression is required; null throws before the node is created.
            if (starredExpr == null) missing = "StarredExpr";
            if (missing != null)
                throw new System.ArgumentNullException(missing, $"{"PyArgStarExpr"} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated constructor for deserialization; the int parameter only distinguishes the
        /// overload.
        /// </summary>
        protected PyArgStarExpr(PyStarredExpr starredExpr, int __filler)
            : base(0)
        {
            this.StarredExpr = starredExpr;
        }

        internal PyArgStarExpr(PyStarredExpr starredExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                  MemberValidation(starredExpr) ? starredExpr : null)
        {
        }
        protected PyArgStarExpr(ref LocationInfo locationInfo, PyStarredExpr starredExpr)
            : base(ref locationInfo, false)
        {
            this.StarredExpr = starredExpr;
        }
        protected PyArgStarExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        protected internal PyArgStarExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        protected internal PyArgStarExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        protected PyArgStarExpr(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType { get => PyConstants.ArgStarExpr; }

        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(StarredExpr);
            throw new System.ArgumentException("Index out of bounds");
        }
        protected override int SlotCount { get => 1; }
        private static NodeFactory factory;
        /// <summary>
        /// Stream key identifying this node type; it must stay stable and unique across node types.
        /// </summary>
        private const long uniqueKey = 637820048677931597;

        /// <summary>
        /// PyArgStarExpr's node type <see cref="Factory"/> instance.
        /// </summary>
        public static Factory<PyArgStarExpr, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Returns this instance if it is immutable, or a copy otherwise.
        /// <para>If both optional parameters are null this method returns this instance, otherwise
        /// a copy of this node is returned. In such case, the values provided in the optional
        /// parameters are going to be use for the copy instead of the original values.</para>
        /// </summary>
        public PyArgStarExpr Copy(PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Unlike the other Copy methods, the parameter is an inner expression, not the child
            // itself: the starred child is copied with the new expression and the same token
            // source, so both levels are tracked.
            var copy = PyEmit.Instance.CreateArgStarExpr(
                   this.StarredExpr.Copy(expr, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateArgStarExpr(
                   ctx.Apply(this.StarredExpr));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyArgStarExpr, Builder>
        {
            protected override PyArgStarExpr CreateErrorNode(ref LocationInfo location)
                => new PyArgStarExpr(ref location);
            protected override PyArgStarExpr CreateErrorNode(Sequence<PlainAtom> text)
                => new PyArgStarExpr(text);
            public override Builder CreateBuilder(PyArgStarExpr node) => new Builder(node);
        }

        /// <summary>
        /// PyArgStarExpr's node type serializer.
        /// <para>It serializes this node's children according to its structure.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyArgStarExpr>
        {
            public override long Key { get => uniqueKey; }

            /// <summary>
            /// Writes the node's fields into the output stream.
            /// </summary>
            protected override void WriteChildren(PyArgStarExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.StarredExpr);
            }
            /// <summary>
            /// Creates the node's instance.
            /// </summary>
            protected override PyArgStarExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The cast expects the starred expression written by WriteChildren in the same
                // position.
                var theNode = new PyArgStarExpr(
                  (PyStarredExpr)ctx.Read(),
                  0);
                return theNode;
            }
        }

        /// <summary>
        /// PyArgStarExpr's node type builder.
        /// <para>If <see cref="Zenletia.Common.AST.BaseBuilder.Origin"/> is not <b>null</b> (<see cref="CompoundBuilder{TNode}.Build(ICopyTrackerTokenSource)"/> is being used) the members not modified in the builder
        /// are copied from this <see cref="Zenletia.Common.AST.BaseBuilder.Origin"/>. Otherwise (<see cref="CompoundBuilder{TNode}.Build()"/> was used), all members must be set before building the snippet.</para>/// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyArgStarExpr>
        {
            private BaseBuilder.Member<PyStarredExpr> starredExpr;

            public Builder(PyArgStarExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    starredExpr.Value = origin.StarredExpr;
                }
            }
            public override int TypeId { get => PyConstants.ArgStarExpr; }

            public PyStarredExpr StarredExpr
            {
                get => starredExpr.Value;
                set
                {
                    starredExpr.SetValue(
                              value ?? throw new System.ArgumentNullException(nameof(value), "StarredExpr value can't be null."),
                    this);
                }
            }
            public TBuilder GetStarredExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyStarredExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarredExpr, TNode, TBuilder>(factory, ref starredExpr);
            public void SetStarredExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyStarredExpr
                => starredExpr.SetBuilder(builder, this);
            public MemberProxy<PyStarredExpr> GetStarredExprSlot()
                => CreateMemberProxy<Builder, PyStarredExpr>(this, builder => ref builder.starredExpr);

            /// <summary>
            /// <inheritdoc cref="CompoundBuilder{TNode}.Build"/>
            /// </summary>
            protected override PyArgStarExpr BuildImpl()
            {
                // No separate origin branch here: even when built from an origin, the value comes from the
                // member set in the constructor and a fresh node is emitted, which is then tracked
                // as a copy of the origin.
                try
                {
                    var node = PyEmit.Instance.ArgStarExpr(
                     starredExpr: this.starredExpr.GetValue());
                    if (this.Origin != null)
                        this.Origin.TrackCopy(node, CopyTrackerToken);
                    return node;
                }
                catch (System.ArgumentNullException e)
                {
                    // Reports an unset StarredExpr as a missing builder member instead of a raw
                    // null-argument error.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
