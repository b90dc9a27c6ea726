/*
 * Defines syntax tree nodes for three Python primary suffixes (a dotted name with an optional
 * leading backslash, a generator expression, and a parenthesised argument list), plus an atom for
 * assignment operators. The three suffix nodes are immutable. Their constructors check the
 * required members for null and store them in readonly fields. The fields are exposed by index
 * through GetSlot and SlotCount, and Copy and Replace rebuild the node through PyEmit rather than
 * changing it. Each suffix has a lazily created factory that makes error nodes and builders, a
 * Builder that stages member values and then either copies its origin or emits a new node, and a
 * nested serializer that writes the children in slot order and reads them back in that same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST
{
#pragma warning disable BSP010 // Member name should not repeat containing type's name

    #region Nodes

    /// <summary>
    /// Suffix made of an optional backslash punctuator followed by a dotted name. Slot 0 is the
    /// backslash and slot 1 is the name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PyTPSDotName : PyTPrimarySuffix
    {
        public const string NodeName = "TPSDotName";

        /// <summary>
        /// Empty when no backslash precedes the name. Copy and the builder treat this member as a
        /// yes/no flag rather than keeping the punctuator instance.
        /// </summary>
        public readonly Option<PyPunctuator> BackSlash;

        public readonly PyDotName DotName;

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static Factory307 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyTPSDotName, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory307());
            }
        }

        /// <summary>
        /// Reports the dotted name's name, so this suffix and its DotName give the same answer.
        /// </summary>
        public override string GetName()
        {
            return DotName.GetName();
        }

        [ExcludeFromCodeCoverage]
        public PyTPSDotName Copy(bool? backSlash = default, PyDotName dotName = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null argument keeps the current member. For backSlash, true makes a fresh
            // BackSlash punctuator, false gives an empty option, and null keeps this.BackSlash.
            // Example: Copy(backSlash: false) on a node that has a backslash returns a node
            // without one but with the same DotName.
            var result = PyEmit.Instance.CreateTPSDotName(backSlash != null ? (backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty) : this.BackSlash, dotName ?? this.DotName);

            // Registers the new node as a copy of this one, using the optional token source,
            // before returning it.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Throws ArgumentNullException naming DotName when it is null, and otherwise returns true.
        /// It returns a bool so a constructor initializer can call it inside a ternary before
        /// chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyDotName dotName)
        {
            var error = dotName == null ? "DotName" : null;
            if (error != null)
            {
                throw new ArgumentNullException(error, "PyTPSDotName must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The ternary never selects default, because MemberValidation either returns true or
        /// throws. Its only job is to run the check before the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTPSDotName(Option<PyPunctuator> backSlash, PyDotName dotName) : this(MemberValidation(dotName) ? backSlash : default, dotName, 0) { }

        /// <summary>
        /// Runs the same check, then uses the located constructor, which passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTPSDotName(Option<PyPunctuator> backSlash, PyDotName dotName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dotName) ? backSlash : default, dotName) { }

        /// <summary>
        /// This constructor does no null check. The serializer's CreateObject calls it directly
        /// with values that were read back from the stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTPSDotName(Option<PyPunctuator> backSlash, PyDotName dotName, int __filler) : base(0)
        { // __filler is just to differentiate from constructor used by Copy
            this.BackSlash = backSlash;
            this.DotName = dotName;
        }

        /// <summary>
        /// Stores the members together with location info and isError false. Callers must validate
        /// before reaching this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTPSDotName(ref LocationInfo locationInfo, Option<PyPunctuator> backSlash, PyDotName dotName) : base(ref locationInfo, false)
        {
            this.BackSlash = backSlash;
            this.DotName = dotName;
        }

        [ExcludeFromCodeCoverage]
        protected PyTPSDotName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text. Its members are left unset as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTPSDotName(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node form used by Factory307. It passes isError true and leaves both members at
        /// their defaults, so DotName is null on such a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTPSDotName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTPSDotName(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.TPSDotName; }
        }

        /// <summary>
        /// Index 0 is filled through the option's own Fill, so an empty backslash is handled by
        /// Option rather than by slot.Fill. Index 1 is the dotted name, and any other index throws.
        /// This order must match SlotCount and the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.BackSlash.Fill(ref slot);
                case 1: return slot.Fill(this.DotName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Applies the replacer to each child and emits a new node from the results, so a
        /// substitution inside a child produces a new parent instead of changing this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateTPSDotName(ctx.Apply(this.BackSlash), ctx.Apply(this.DotName));
        }

        /// <summary>
        /// Supplies error nodes from a location or from text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory307 : Factory<PyTPSDotName, Builder>
        {
            protected override PyTPSDotName CreateErrorNode(ref LocationInfo location)
            {
                return new PyTPSDotName(ref location);
            }

            protected override PyTPSDotName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTPSDotName(text);
            }

            public override Builder CreateBuilder(PyTPSDotName node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Mutable staging for a PyTPSDotName. Given an origin, it starts from the origin's members
        /// and builds by copying the origin. Without one, it emits a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTPSDotName>
        {
            public Builder(PyTPSDotName origin = default) : base(origin)
            {
                if (origin != null)
                {
                    // Only a present backslash sets the flag, and it sets it to true. An absent
                    // backslash leaves the flag null, which Copy reads as keeping the origin's
                    // (empty) value.
                    if (origin.BackSlash.HasValue)
                    {
                        this.backSlash = origin.BackSlash.HasValue;
                    }
                    // Writes the member storage directly, bypassing the DotName setter's null
                    // check and its SetValue call on this builder.
                    this.dotName.Value = origin.DotName;
                }
            }

            public override int TypeId => PyConstants.TPSDotName;

            /// <summary>
            /// A null flag means unspecified, true means add a backslash, and false means none. The
            /// setter marks the builder as modified.
            /// </summary>
            private bool? backSlash;
            public bool? BackSlash
            {
                get
                {
                    return backSlash;
                }
                set
                {
                    backSlash = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Holds either a value or a nested builder, as the Get and Set builder methods below
            /// show.
            /// </summary>
            private BaseBuilder.Member<PyDotName> dotName;
            public PyDotName DotName
            {
                get
                {
                    return dotName.Value;
                }
                set
                {
                    // Rejects null, so a builder's DotName stays null only if it is never set.
                    this.dotName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DotName value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a builder made by the given factory for the dotted name, working on this
            /// member's storage by reference.
            /// </summary>
            public TBuilder GetDotNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDotName where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyDotName, TNode, TBuilder>(factory, ref this.dotName);

            public void SetDotNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDotName => this.dotName.SetBuilder(builder, this);
            /// <summary>
            /// The ref-returning lambda makes the proxy read and write this builder's field rather
            /// than a copy of it.
            /// </summary>
            public MemberProxy<PyDotName> GetDotNameSlot() => BaseBuilder.CreateMemberProxy<Builder, PyDotName>(this, m => ref m.dotName);

            /// <summary>
            /// The origin path passes the staged flag and GetValue's dotted name to Copy, and
            /// builder comments are not passed there. The fresh path gives PyEmit the name, the
            /// flag and the comments. A missing name surfaces as ArgumentNullException and is
            /// rethrown as the builder's missing-member exception.
            /// </summary>
            protected override PyTPSDotName BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.backSlash, this.dotName.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.TPSDotName(this.dotName.GetValue(), this.backSlash, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate. Key tags this node type in serialized data, so it
        /// must stay unique and unchanged for data written earlier to be read back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : CompoundSerializer<PyTPSDotName>
        {
            private const long uniqueKey = 638309936253165510L;

            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PyTPSDotName node, SerializerContext ctx)
            {
                // Writes the backslash option first and the dotted name second, which is the order
                // CreateObject reads them in.
                node.BackSlash.Serialize(ctx);
                ctx.Write(node.DotName);
            }

            protected override PyTPSDotName CreateObject(SerializerContext ctx)
            {
                return new PyTPSDotName(Option<PyPunctuator>.Read(ctx), (PyDotName)ctx.Read(), 0);
            }
        }

    }

    /// <summary>
    /// Suffix holding a single generator expression in slot 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PyTPSGenExp : PyTPrimarySuffix
    {
        public const string NodeName = "TPSGenExp";

        public readonly PyGenExp GenExp;

        private static Factory308 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyTPSGenExp, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory308());
            }
        }

        /// <summary>
        /// Reports the generator expression's name.
        /// </summary>
        public override string GetName()
        {
            return GenExp.GetName();
        }

        [ExcludeFromCodeCoverage]
        public PyTPSGenExp Copy(PyGenExp genExp = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null genExp keeps the current expression. The result is registered as a copy of
            // this node before it is returned.
            var result = PyEmit.Instance.CreateTPSGenExp(genExp ?? this.GenExp);

            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Validates the expression, then stores it through the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTPSGenExp(PyGenExp genExp) : this(MemberValidation(genExp) ? genExp : null, 0)
        { // __filler is just to differentiate from constructor used by Copy
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyGenExp genExp)
        {
            // Throws ArgumentNullException naming GenExp when the expression is null, and
            // otherwise returns true so it can sit inside a constructor initializer.
            var error = genExp == null ? "GenExp" : null;
            if (error != null)
            {
                throw new ArgumentNullException(error, "PyTPSGenExp must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyTPSGenExp(PyGenExp genExp, int __filler) : base(0)
        { // __filler is just to differentiate from constructor used by Copy
            this.GenExp = genExp;
        }

        /// <summary>
        /// Validates the expression, then uses the located, non-error constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTPSGenExp(PyGenExp genExp, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(genExp) ? genExp : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTPSGenExp(ref LocationInfo locationInfo, PyGenExp genExp) : base(ref locationInfo, false)
        {
            this.GenExp = genExp;
        }

        [ExcludeFromCodeCoverage]
        protected PyTPSGenExp(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyTPSGenExp(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node form used by Factory308. GenExp is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTPSGenExp(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTPSGenExp(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.TPSGenExp; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The only valid index is 0, which is consistent with SlotCount 1.
            switch (index)
            {
                case 0: return slot.Fill(this.GenExp);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Emits a new node with the replacer applied to the expression.
            return PyEmit.Instance.CreateTPSGenExp(ctx.Apply(this.GenExp));
        }

        [ExcludeFromCodeCoverage]
        private class Factory308 : Factory<PyTPSGenExp, Builder>
        {
            protected override PyTPSGenExp CreateErrorNode(ref LocationInfo location)
            {
                return new PyTPSGenExp(ref location);
            }

            protected override PyTPSGenExp CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTPSGenExp(text);
            }

            public override Builder CreateBuilder(PyTPSGenExp node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Stages a generator expression. Given an origin, it starts from the origin's expression
        /// and builds by copying it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTPSGenExp>
        {
            public Builder(PyTPSGenExp origin = default) : base(origin)
            {
                if (origin != null)
                {
                    // Writes the storage directly, bypassing the setter's null check.
                    this.genExp.Value = origin.GenExp;
                }
            }

            public override int TypeId => PyConstants.TPSGenExp;

            private BaseBuilder.Member<PyGenExp> genExp;
            public PyGenExp GenExp
            {
                get
                {
                    return genExp.Value;
                }
                set
                {
                    // Rejects null, so a fresh build fails only when GenExp was never set.
                    this.genExp.SetValue(value ?? throw new ArgumentNullException(nameof(value), "GenExp value can't be null."), this);
                }
            }

            public TBuilder GetGenExpBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyGenExp where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyGenExp, TNode, TBuilder>(factory, ref this.genExp);

            public void SetGenExpBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyGenExp => this.genExp.SetBuilder(builder, this);
            public MemberProxy<PyGenExp> GetGenExpSlot() => BaseBuilder.CreateMemberProxy<Builder, PyGenExp>(this, m => ref m.genExp);

            /// <summary>
            /// The fresh path gives PyEmit only the expression; builder comments are not passed.
            /// ArgumentNullException is rethrown as a missing-member exception.
            /// </summary>
            protected override PyTPSGenExp BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.genExp.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.TPSGenExp(this.genExp.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : CompoundSerializer<PyTPSGenExp>
        {
            private const long uniqueKey = 638309936253166370L;

            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the single child that CreateObject reads back.
            /// </summary>
            protected override void WriteChildren(PyTPSGenExp node, SerializerContext ctx)
            {
                ctx.Write(node.GenExp);
            }

            protected override PyTPSGenExp CreateObject(SerializerContext ctx)
            {
                return new PyTPSGenExp((PyGenExp)ctx.Read(), 0);
            }
        }

    }

    /// <summary>
    /// Call-style suffix made of required left and right parentheses around optional arguments, in
    /// slots 0 to 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PyTPSPar : PyTPrimarySuffix
    {
        public const string NodeName = "TPSPar";

        public readonly PyPunctuator Lpar;

        public readonly Option<PyArguments> Arguments;

        public readonly PyPunctuator Rpar;

        private static Factory309 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyTPSPar, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory309());
            }
        }

        /// <summary>
        /// Returns null when there are no arguments, as for the suffix in `f()`.
        /// </summary>
        public override string GetName()
        {
            return Arguments.HasValue ? Arguments.Value.GetName() : null;
        }

        [ExcludeFromCodeCoverage]
        public PyTPSPar Copy(Option<PyArguments>? arguments = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null arguments value keeps the current ones. A supplied Option replaces them, so
            // passing an empty option removes the arguments. The parentheses always come from this
            // node.
            var result = PyEmit.Instance.CreateTPSPar(this.Lpar, arguments != null ? arguments.Value : this.Arguments, this.Rpar);

            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        internal PyTPSPar(PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar) : this(MemberValidation(lpar, rpar) ? lpar : null, arguments, rpar, 0)
        { // __filler is just to differentiate from constructor used by Copy
        }

        /// <summary>
        /// Lpar is checked first, so when both parentheses are null the exception names Lpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lpar, PyPunctuator rpar)
        {
            var error = lpar == null ? "Lpar" : rpar == null ? "Rpar" : null;
            if (error != null)
            {
                throw new ArgumentNullException(error, "PyTPSPar must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyTPSPar(PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar, int __filler) : base(0)
        { // __filler is just to differentiate from constructor used by Copy
            this.Lpar = lpar;
            this.Arguments = arguments;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validates the parentheses, then uses the located, non-error constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTPSPar(PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : null, arguments, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTPSPar(ref LocationInfo locationInfo, PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Arguments = arguments;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected PyTPSPar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyTPSPar(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node form used by Factory309. Both parentheses are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyTPSPar(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTPSPar(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.TPSPar; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Arguments go through the option's own Fill, so an empty argument list is handled by
            // Option. The parentheses use slot.Fill directly.
            switch (index)
            {
                case 0: return slot.Fill(this.Lpar);
                case 1: return this.Arguments.Fill(ref slot);
                case 2: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to all three children, including the parentheses, and emits a
            // new node from the results.
            return PyEmit.Instance.CreateTPSPar(ctx.Apply(this.Lpar), ctx.Apply(this.Arguments), ctx.Apply(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class Factory309 : Factory<PyTPSPar, Builder>
        {
            protected override PyTPSPar CreateErrorNode(ref LocationInfo location)
            {
                return new PyTPSPar(ref location);
            }

            protected override PyTPSPar CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTPSPar(text);
            }

            public override Builder CreateBuilder(PyTPSPar node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Stages only Arguments and has no members for the parentheses. A copy keeps the origin's
        /// Lpar and Rpar, and a fresh build passes only the arguments and comments to
        /// PyEmit.TPSPar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTPSPar>
        {
            public Builder(PyTPSPar origin = default) : base(origin)
            {
                if (origin != null)
                {
                    // Absent arguments leave the member unset.
                    if (origin.Arguments.HasValue)
                    {
                        this.arguments.Value = origin.Arguments.Value;
                    }

                }
            }

            public override int TypeId => PyConstants.TPSPar;

            private BaseBuilder.Member<PyArguments> arguments;
            public PyArguments Arguments
            {
                get
                {
                    return arguments.Value;
                }
                set
                {
                    // Unlike the DotName and GenExp setters, this one has no null check, since
                    // arguments are optional.
                    this.arguments.SetValue(value, this);
                }
            }

            public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyArguments where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyArguments, TNode, TBuilder>(factory, ref this.arguments);

            public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyArguments => this.arguments.SetBuilder(builder, this);
            public MemberProxy<PyArguments> GetArgumentsSlot() => BaseBuilder.CreateMemberProxy<Builder, PyArguments>(this, m => ref m.arguments);

            protected override PyTPSPar BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A nested arguments builder takes priority: its Build result is used, and the
                    // stored value is used only when no builder is set.
                    return this.Origin.Copy(((IBuilder<PyArguments>)this.arguments.Builder)?.Build() ?? this.arguments.Value, this.CopyTrackerToken);
                }
                try
                {
                    // Same choice of arguments as above. An ArgumentNullException from the emitter
                    // is rethrown as the builder's missing-member exception.
                    return PyEmit.Instance.TPSPar(((IBuilder<PyArguments>)this.arguments.Builder)?.Build() ?? this.arguments.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : CompoundSerializer<PyTPSPar>
        {
            private const long uniqueKey = 638309936253167360L;

            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PyTPSPar node, SerializerContext ctx)
            {
                // Order is left parenthesis, argument option, right parenthesis, which is the
                // order CreateObject reads them in.
                ctx.Write(node.Lpar);
                node.Arguments.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override PyTPSPar CreateObject(SerializerContext ctx)
            {
                return new PyTPSPar((PyPunctuator)ctx.Read(), Option<PyArguments>.Read(ctx), (PyPunctuator)ctx.Read(), 0);
            }
        }

    }

    /// <summary>
    /// Atom for an assignment operator. It stores its AssignOperator kind cast to the base Operator
    /// type.
    /// </summary>
    public class PyAssignOperator : PyOperator, IUnfixedAtom
    {
        internal PyAssignOperator(AssignOperator kind, ref AtomMetadata md) : base((Operator)kind, ref md)
        {
        }

        /// <summary>
        /// Obtained once per type, when the type initializes, and returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.AssignOperator; }
        }

        internal PyAssignOperator(AssignOperator kind, ref EmitMetadata md) : base((Operator)kind, ref md)
        { }

        /// <summary>
        /// Parameterless form, used by the serializer's CreateObject.
        /// </summary>
        public PyAssignOperator() { }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<PyAssignOperator>
        {
            protected override PyAssignOperator CreateObject(SerializerContext ctx)
            {
                return new PyAssignOperator();
            }

            private const long uniqueKey = 638309936253423340L;

            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        /// <summary>
        /// Lets an AssignOperator value be used wherever a PyAssignOperator is expected, building
        /// it through PyEmit with the default second argument.
        /// </summary>
        public static implicit operator PyAssignOperator(AssignOperator kind)
        {
            return PyEmit.Instance.AssignOperator(kind, default);
        }

    }

    #endregion

}
