using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyFuncDef : PyCompoundStat
    {
        /// <summary>
        /// Gets the decorators of the function.
        /// </summary>
        public readonly Option<PyDecorators> Decorators;
        /// <summary>
        /// Gets the async keyword of the function.
        /// </summary>
        public readonly Option<PyAsync> Async;
        /// <summary>
        /// Gets the def keyword.
        /// </summary>
        public readonly PyKeyword Def;
        /// <summary>
        /// Gets the function name.
        /// </summary>
        public readonly PyName Name;
        /// <summary>
        /// Gets the left parenthesis.
        /// </summary>
        public readonly PyPunctuator Lpar;
        /// <summary>
        /// Gets the function parameters.
        /// </summary>
        public readonly Option<PyParams> Params;
        /// <summary>
        /// Gets the right parenthesis.
        /// </summary>
        public readonly PyPunctuator Rpar;
        /// <summary>
        /// Gets the return annotation.
        /// </summary>
        public readonly Option<PyArrowExpr> ArrowExpr;
        /// <summary>
        /// Gets the back slash punctuator.
        /// </summary>
        public readonly Option<PyPunctuator> BackSlash;
        /// <summary>
        /// Gets the colon punctuator.
        /// </summary>
        public readonly PyPunctuator Colon;
        /// <summary>
        /// Gets the function type comment.
        /// </summary>
        public readonly Option<PyFuncTypeComment> FuncTypeComment;
        /// <summary>
        /// Gets the function body.
        /// </summary>
        public readonly PyBlock Block;

        /// <summary>
        /// Initializes a new instance of the <see cref="PyFuncDef" /> class.
        /// </summary>
        /// <param name="def">The value of <see cref="Def" />.</param>
        /// <param name="name">The value of <see cref="Name" />.</param>
        /// <param name="lpar">The value of <see cref="Lpar" />.</param>
        /// <param name="rpar">The value of <see cref="Rpar" />.</param>
        /// <param name="colon">The value of <see cref="Colon" />.</param>
        /// <param name="block">The value of <see cref="Block" />.</param>
        /// <param name="decorators">The value of <see cref="Decorators" />.</param>
        /// <param name="async">The value of <see cref="Async" />.</param>
        /// <param name="params">The value of <see cref="Params" />.</param>
        /// <param name="arrowExpr">The value of <see cref="ArrowExpr" />.</param>
        /// <param name="backSlash">The value of <see cref="BackSlash" />.</param>
        /// <param name="funcTypeComment">The value of <see cref="FuncTypeComment" />.</param>
        [ExcludeFromCodeCoverage]
        internal PyFuncDef(Option<PyDecorators> decorators, Option<PyAsync> async, PyKeyword def, PyName name, PyPunctuator lpar, Option<PyParams> @params, PyPunctuator rpar, Option<PyArrowExpr> arrowExpr, Option<PyPunctuator> backSlash, PyPunctuator colon, Option<PyFuncTypeComment> funcTypeComment, PyBlock block) : this(decorators, async, def, name, lpar, @params, rpar, arrowExpr, backSlash, colon, funcTypeComment, block, 0) { }

        [ExcludeFromCodeCoverage]
        internal PyFuncDef(Option<PyDecorators> decorators, Option<PyAsync> async, PyKeyword def, PyName name, PyPunctuator lpar, Option<PyParams> @params, PyPunctuator rpar, Option<PyArrowExpr> arrowExpr, Option<PyPunctuator> backSlash, PyPunctuator colon, Option<PyFuncTypeComment> funcTypeComment, PyBlock block, ref LocationInfo locationInfo) : this(ref locationInfo, decorators, async, def, name, lpar, @params, rpar, arrowExpr, backSlash, colon, funcTypeComment, block) { }

        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated method from ASTBuilder.")]
        protected PyFuncDef(Option<PyDecorators> decorators, Option<PyAsync> async, PyKeyword def, PyName name, PyPunctuator lpar, Option<PyParams> @params, PyPunctuator rpar, Option<PyArrowExpr> arrowExpr, Option<PyPunctuator> backSlash, PyPunctuator colon, Option<PyFuncTypeComment> funcTypeComment, PyBlock block, int __filler)
            : base(0)
        {
            // This constructor stores the members as given without any null checks. It is used on
            // the deserialization path, where the members come straight from the stream.
            Decorators = decorators;
            Async = async;
            Def = def;
            Name = name;
            Lpar = lpar;
            Params = @params;
            Rpar = rpar;
            ArrowExpr = arrowExpr;
            BackSlash = backSlash;
            Colon = colon;
            FuncTypeComment = funcTypeComment;
            Block = block;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PyFuncDef" /> class.
        /// </summary>
        /// <param name="locationInfo">The node location info.</param>
        /// <param name="def">The value of <see cref="Def" />.</param>
        /// <param name="name">The value of <see cref="Name" />.</param>
        /// <param name="lpar">The value of <see cref="Lpar" />.</param>
        /// <param name="rpar">The value of <see cref="Rpar" />.</param>
        /// <param name="colon">The value of <see cref="Colon" />.</param>
        /// <param name="block">The value of <see cref="Block" />.</param>
        /// <param name="decorators">The value of <see cref="Decorators" />.</param>
        /// <param name="async">The value of <see cref="Async" />.</param>
        /// <param name="params">The value of <see cref="Params" />.</param>
        /// <param name="arrowExpr">The value of <see cref="ArrowExpr" />.</param>
        /// <param name="backSlash">The value of <see cref="BackSlash" />.</param>
        /// <param name="funcTypeComment">The value of <see cref="FuncTypeComment" />.</param>
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated method from ASTBuilder.")]
        protected PyFuncDef(ref LocationInfo locationInfo, Option<PyDecorators> decorators, Option<PyAsync> async, PyKeyword def, PyName name, PyPunctuator lpar, Option<PyParams> @params, PyPunctuator rpar, Option<PyArrowExpr> arrowExpr, Option<PyPunctuator> backSlash, PyPunctuator colon, Option<PyFuncTypeComment> funcTypeComment, PyBlock block)
            : base(ref locationInfo, isError: false)
        {
            // This stores the members for a parsed node with a known source location, and the node
            // is marked as not being an error.
            Decorators = decorators;
            Async = async;
            Def = def;
            Name = name;
            Lpar = lpar;
            Params = @params;
            Rpar = rpar;
            ArrowExpr = arrowExpr;
            BackSlash = backSlash;
            Colon = colon;
            FuncTypeComment = funcTypeComment;
            Block = block;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PyFuncDef" /> class.
        /// </summary>
        /// <param name="locationInfo">The node location info.</param>
        /// <param name="isError">true if this node represent a parsing/translation error.</param>
        [ExcludeFromCodeCoverage]
        protected PyFuncDef(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PyFuncDef" /> class with the specified issue text.
        /// </summary>
        /// <param name="text">The text that describes the issue found when trying to parse this node.</param>
        [ExcludeFromCodeCoverage]
        protected internal PyFuncDef(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PyFuncDef" /> class with an error.
        /// </summary>
        /// <param name="locationInfo">The node location info.</param>
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated method from ASTBuilder.")]
        protected internal PyFuncDef(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PyFuncDef" /> class from a token node.
        /// </summary>
        /// <param name="node">The token node to create the node from.</param>
        [ExcludeFromCodeCoverage]
        protected PyFuncDef(PlainAtom node)
            : base(node)
        { }

        /// <summary>
        /// Represents the PyFuncDef node name.
        /// </summary>
        public const string NodeName = "FuncDef";

#pragma warning disable 169 // field never used
        /// <summary>
        /// A unique serialization value for this compound type.
        /// </summary>
        private const long uniqueKey = 638309936253298280L;
        /// <summary>
        /// Gets the name of the node.
        /// </summary>
        /// <returns>Returns the name of the node as string.</returns>
        public override string GetName() => !IsError ? Name.GetName() : "ERROR_FUNC_DEF";
        /// <summary>
        /// A member validation method which throws an exception iff at least one member failed its invariant.
        /// </summary>
        /// <param name="def">The value of <see cref="Def" />.</param>
        /// <param name="name">The value of <see cref="Name" />.</param>
        /// <param name="lpar">The value of <see cref="Lpar" />.</param>
        /// <param name="rpar">The value of <see cref="Rpar" />.</param>
        /// <param name="colon">The value of <see cref="Colon" />.</param>
        /// <param name="block">The value of <see cref="Block" />.</param>
        /// <returns>Always returns true value when there is no exception.</returns>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword def, PyName name, PyPunctuator lpar, PyPunctuator rpar, PyPunctuator colon, PyBlock block)
        {
            // Only the first null among the required members is reported, checked in declaration
            // order. For example, if both Name and Block are null, the exception names "Name".
            var nullmember = def == null ? "Def" : name == null ? "Name" : lpar == null ? "Lpar" : rpar == null ? "Rpar" : colon == null ? "Colon" : block == null ? "Block" : null;
            if (nullmember != null)
                throw new ArgumentNullException(nullmember, "PyFuncDef must not contain null members.");
            return true;
        }
#pragma warning restore 169

        /// <summary>
        /// Gets the type of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.FuncDef;
        /// <summary>
        /// Returns the slot value of the node at the specified index.
        /// </summary>
        /// <param name="index">The index number of the slot to retrieve the value from.</param>
        /// <param name="slot">The slot data returned.</param>
        /// <returns>The type identifier of this node for quick type check.</returns>
        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated method from ASTBuilder.")]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot indexes follow the source order of the parts, from decorators (0) to the
            // block (11). This order matches the order used by the serializer and by Replace, and
            // SlotCount must stay equal to the number of cases.
            switch (index)
            {
                // Optional members fill the slot through their Option, so an absent member still
                // occupies its index. Later indexes therefore never shift when an optional part is
                // missing.
                case 0: return Decorators.Fill(ref slot);
                case 1: return Async.Fill(ref slot);
                case 2: return slot.Fill(Def);
                case 3: return slot.Fill(Name);
                case 4: return slot.Fill(Lpar);
                case 5: return Params.Fill(ref slot);
                case 6: return slot.Fill(Rpar);
                case 7: return ArrowExpr.Fill(ref slot);
                case 8: return BackSlash.Fill(ref slot);
                case 9: return slot.Fill(Colon);
                case 10: return FuncTypeComment.Fill(ref slot);
                case 11: return slot.Fill(Block);
                // Any index outside 0 to 11 is rejected. Walkers are expected to stop at
                // SlotCount, which is 12.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Gets the amount of slots containing the node data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 12;
        //
        // Methods
        //
        /// <summary>
        /// Represents a factory of the PyFuncDef node type.
        /// </summary>
        private static Factory430 factory;
        /// <summary>
        /// Gets the node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyFuncDef, Builder> Factory => factory ?? (factory = new Factory430());
        /// <summary>
        /// Constructs a new node with the same data as this node except the specified ones.
        /// </summary>
        /// <param name="decorators">A replacement value for the <see cref="Decorators" /> or null for reusing the current value.</param>
        /// <param name="async">A replacement value for the <see cref="Async" /> or null for reusing the current value.</param>
        /// <param name="name">A replacement value for the <see cref="Name" /> or null for reusing the current value.</param>
        /// <param name="params">A replacement value for the <see cref="Params" /> or null for reusing the current value.</param>
        /// <param name="arrowExpr">A replacement value for the <see cref="ArrowExpr" /> or null for reusing the current value.</param>
        /// <param name="backSlash">A replacement value for the <see cref="BackSlash" /> or null for reusing the current value.</param>
        /// <param name="funcTypeComment">A replacement value for the <see cref="FuncTypeComment" /> or null for reusing the current value.</param>
        /// <param name="block">A replacement value for the <see cref="Block" /> or null for reusing the current value.</param>
        /// <param name="trackerTokenSource">The tracker token source that is used for tracking positional changes if any.</param>
        [ExcludeFromCodeCoverage]
        public PyFuncDef Copy(Option<PyDecorators>? decorators = null, bool? async = null, PyName name = null, Option<PyParams>? @params = null, Option<PyArrowExpr>? arrowExpr = null, bool? backSlash = null, Option<PyFuncTypeComment>? funcTypeComment = null, PyBlock block = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Def, Lpar, Rpar and Colon are never replaceable here and are always reused from this
            // node. Every other member uses the replacement only when the argument is non-null, so
            // an explicit Option.Empty clears an optional member, while null keeps it.
            var node = PyEmit.Instance.CreateFuncDef(
                decorators: decorators ?? Decorators,
                async: async.HasValue ? async.Value ? (Option<PyAsync>)PyEmit.Instance.Async(default(Comments)) : Option.Empty : Async,
                def: Def,
                name: name ?? Name,
                lpar: Lpar,
                @params: @params ?? Params,
                rpar: Rpar,
                arrowExpr: arrowExpr ?? ArrowExpr,
                backSlash: backSlash.HasValue ? backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty : BackSlash,
                colon: Colon,
                funcTypeComment: funcTypeComment ?? FuncTypeComment,
                block: block ?? Block);
            // The positional change is recorded only after the new node exists. With a null token
            // source the copy is simply returned as it is.
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        /// <summary>
        /// Returns a copy of this node where each member has been replaced by the *Visit*() method from the specified replacer.
        /// </summary>
        /// <param name="ctx">The replacer context to be used for visiting each node member.</param>
        /// <returns>The compound node replacement result.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member, including the fixed keyword and punctuators, passes through the
            // replacer context. A replacer can therefore change parts that Copy cannot, and the
            // result is emitted as a new node.
            return PyEmit.Instance.CreateFuncDef(decorators: ctx.Apply(Decorators),
                async: ctx.Apply(Async),
                def: ctx.Apply(Def),
                name: ctx.Apply(Name),
                lpar: ctx.Apply(Lpar),
                @params: ctx.Apply(Params),
                rpar: ctx.Apply(Rpar),
                arrowExpr: ctx.Apply(ArrowExpr),
                backSlash: ctx.Apply(BackSlash),
                colon: ctx.Apply(Colon),
                funcTypeComment: ctx.Apply(FuncTypeComment),
                block: ctx.Apply(Block));
        }
        //
        // Nested Types
        //
        /// <summary>
        /// A factory implementation for the PyFuncDef node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory430 : Factory<PyFuncDef, Builder>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Factory430" /> class.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Factory430()
            { }
            /// <summary>
            /// Creates a new error node.
            /// </summary>
            /// <param name="location">The location of the node.</param>
            /// <returns>A new error node.</returns>
            [ExcludeFromCodeCoverage]
            protected override PyFuncDef CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes carry only a location and no members. Name is therefore null on
                // them, which is why GetName checks IsError before using it.
                return new PyFuncDef(locationInfo: ref location);
            }
            /// <summary>
            /// Creates a new issue node.
            /// </summary>
            /// <param name="text">The text of the issue.</param>
            /// <returns>A new issue node.</returns>
            [ExcludeFromCodeCoverage]
            protected override PyFuncDef CreateErrorNode(Sequence<PlainAtom> text)
            {
                // The issue node keeps the raw text that failed to parse, in place of the
                // structured members.
                return new PyFuncDef(text: text);
            }
            /// <summary>
            /// Creates a new builder instance to build <see cref="PyFuncDef"/> nodes.
            /// </summary>
            /// <param name="node"> The node instance to use as the builder origin or <c>null</c>.</param>
            /// <returns>A new builder instance.</returns>
            public override Builder CreateBuilder(PyFuncDef node = null) => new Builder(node);
        }
        /// <summary>
        /// A serializer implementation to handle serialization of the PyFuncDef node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyFuncDef>
        {
            /// <summary>
            /// This key identifies the node type in serialized data. Changing it makes previously
            /// serialized function definitions unreadable under this type.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override long Key => uniqueKey;
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(PyFuncDef node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject exactly. Optional
                // members are written through their Option so that absence is encoded and the
                // stream stays aligned for the reads that follow.
                node.Decorators.Serialize(ctx);
                node.Async.Serialize(ctx);
                ctx.Write(node.Def);
                ctx.Write(node.Name);
                ctx.Write(node.Lpar);
                node.Params.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.ArrowExpr.Serialize(ctx);
                node.BackSlash.Serialize(ctx);
                ctx.Write(node.Colon);
                node.FuncTypeComment.Serialize(ctx);
                ctx.Write(node.Block);
            }
            [ExcludeFromCodeCoverage]
            protected override PyFuncDef CreateObject(SerializerContext ctx)
            {
                // Members are read back in exactly the order WriteChildren wrote them. The
                // constructor that takes the unused int is the one that skips location info, so
                // deserialized nodes carry no source position.
                return new PyFuncDef(decorators: Option<PyDecorators>.Read(ctx),
                    async: Option<PyAsync>.Read(ctx),
                    def: (PyKeyword)ctx.Read(),
                    name: (PyName)ctx.Read(),
                    lpar: (PyPunctuator)ctx.Read(),
                    @params: Option<PyParams>.Read(ctx),
                    rpar: (PyPunctuator)ctx.Read(),
                    arrowExpr: Option<PyArrowExpr>.Read(ctx),
                    backSlash: Option<PyPunctuator>.Read(ctx),
                    colon: (PyPunctuator)ctx.Read(),
                    funcTypeComment: Option<PyFuncTypeComment>.Read(ctx),
                    block: (PyBlock)ctx.Read(), __filler: 0);
            }
        }
        /// <summary>
        /// An in-construction version of the PyFuncDef node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyFuncDef>
        {
            private BaseBuilder.Member<PyDecorators> decorators;
            private Nullable<bool> async;
            private PyName name;
            private BaseBuilder.Member<PyParams> @params;
            private BaseBuilder.Member<PyArrowExpr> arrowExpr;
            private Nullable<bool> backSlash;
            private BaseBuilder.Member<PyFuncTypeComment> funcTypeComment;
            private BaseBuilder.Member<PyBlock> block;
            /// <summary>
            /// Initializes a new instance of the <see cref="PyFuncDef.Builder" /> class.
            /// </summary>
            /// <param name="origin">The node instance to use as the builder origin or <c>null</c>.</param>
            public Builder(PyFuncDef origin = null) : base(origin)
            {
                // Only members that are present on the origin are loaded. Absent optional members
                // stay unset in the builder, so they map back to "keep current" when the node is
                // built.
                if (origin != null)
                {
                    if (origin.Decorators.HasValue)
                    {
                        decorators.Value = origin.Decorators.Value;
                    }
                    if (origin.Async.HasValue)
                    {
                        // Only a present keyword is recorded, so the flag becomes true here and
                        // stays null otherwise. A null flag tells Copy to keep the origin's Async
                        // member unchanged, rather than to drop it or rebuild it.
                        async = origin.Async.HasValue;
                    }
                    // Name is required, so it is copied unconditionally.
                    name = origin.Name;
                    if (origin.Params.HasValue)
                    {
                        @params.Value = origin.Params.Value;
                    }
                    if (origin.ArrowExpr.HasValue)
                    {
                        arrowExpr.Value = origin.ArrowExpr.Value;
                    }
                    if (origin.BackSlash.HasValue)
                    {
                        // This mirrors the Async handling. The flag is set to true only when the
                        // origin has a backslash, and a null flag makes Copy reuse the origin's
                        // BackSlash member as it stands.
                        backSlash = origin.BackSlash.HasValue;
                    }
                    if (origin.FuncTypeComment.HasValue)
                    {
                        funcTypeComment.Value = origin.FuncTypeComment.Value;
                    }
                    // Block is required on the node, so it is copied unconditionally and never
                    // left unset.
                    block.Value = origin.Block;
                }
            }
            /// <summary>
            /// Gets the type of this node.
            /// </summary>
            public override int TypeId => PyConstants.FuncDef;
            /// <summary>
            /// Gets or sets the value of the <see cref="PyFuncDef.Decorators"/> member.
            /// </summary>
            public PyDecorators Decorators
            {
                get => decorators.Value;
                // Setting the value goes through the member so that the builder is marked as
                // modified. It also replaces any pending sub-builder for this member.
                set => decorators.SetValue(value, this);
            }
            /// <summary>
            /// Returns this <see cref="PyFuncDef.Decorators"/> value as an *in-construction* instance.
            /// </summary>
            /// <typeparam name="TNode">The node type to create a builder of.</typeparam>
            /// <typeparam name="TBuilder">The builder type to use for constructing the node.</typeparam>
            /// <param name="factory">The node factory to use if a new node needs to be constructed.</param>
            /// <returns>A builder instance.</returns>
            public TBuilder GetDecoratorsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDecorators where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The returned builder is kept inside the member, so later edits to it are taken
                // into account when the node is built.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref decorators);
            }
            /// <summary>
            /// Returns this <see cref="PyFuncDef.Decorators"/> value as an *in-construction* instance whenever possible.
            /// </summary>
            /// <returns>A builder instance.</returns>
            public PyDecorators.Builder GetDecoratorsBuilder()
            {
                // This uses the default decorators factory. Call the generic overload to build a
                // subtype.
                return GetDecoratorsBuilder(PyDecorators.Factory);
            }
            /// <summary>
            /// Sets the a builder instance as the value of the <see cref="PyFuncDef.Decorators"/> member.
            /// </summary>
            /// <typeparam name="TNode">The node type of the builder.</typeparam>
            /// <param name="builder">The builder instance to set.</param>
            public void SetDecoratorsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDecorators
            {
                // An explicitly attached builder takes the place of the member's current value and
                // is built later, at build time.
                decorators.SetBuilder(builder, this);
            }
            /// <summary>
            /// Create a new <see cref="MemberProxy{TBuilder}"/> instance that provides a convenient access to the members of the <see cref="PyFuncDef.Decorators"/> member.
            /// </summary>
            public MemberProxy<PyDecorators> GetDecoratorsSlot()
            {
                // The proxy accesses the member field by reference, so edits made through it are
                // applied to this builder directly and do not work on a copy.
                return CreateMemberProxy(this, builder => ref builder.decorators);
            }
            /// <summary>
            /// Gets or sets the value of the <see cref="PyFuncDef.Async"/> member.
            /// </summary>
            public Nullable<bool> Async
            {
                get => async;
                set
                {
                    // Setting null restores "keep current" for a builder with an origin. The
                    // modified flag is raised even when the value does not change.
                    async = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Gets or sets the value of the <see cref="PyFuncDef.Name"/> member.
            /// </summary>
            public PyName Name
            {
                get => name;
                set
                {
                    // A null name is refused only for a builder with no origin. With an origin,
                    // null means that Copy keeps the origin's name.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "Name value can't be null.");
                    name = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Gets or sets the value of the <see cref="PyFuncDef.Params"/> member.
            /// </summary>
            public PyParams Params
            {
                // When this returns null, the member is either absent or is currently held as a
                // pending sub-builder.
                get => @params.Value;
                set => @params.SetValue(value, this);
            }
            /// <summary>
            /// Returns this <see cref="PyFuncDef.Params"/> value as an *in-construction* instance.
            /// </summary>
            /// <typeparam name="TNode">The node type to create a builder of.</typeparam>
            /// <typeparam name="TBuilder">The builder type to use for constructing the node.</typeparam>
            /// <param name="factory">The node factory to use if a new node needs to be constructed.</param>
            /// <returns>A builder instance.</returns>
            public TBuilder GetParamsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyParams where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref @params);
            }
            /// <summary>
            /// Sets the a builder instance as the value of the <see cref="PyFuncDef.Params"/> member.
            /// </summary>
            /// <typeparam name="TNode">The node type of the builder.</typeparam>
            /// <param name="builder">The builder instance to set.</param>
            public void SetParamsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyParams
            {
                @params.SetBuilder(builder, this);
            }
            /// <summary>
            /// Create a new <see cref="MemberProxy{TBuilder}"/> instance that provides a convenient access to the members of the <see cref="PyFuncDef.Params"/> member.
            /// </summary>
            public MemberProxy<PyParams> GetParamsSlot()
            {
                // The proxy accesses the parameter member by reference, so changes made through it
                // apply to this builder.
                return CreateMemberProxy(this, builder => ref builder.@params);
            }
            /// <summary>
            /// Gets or sets the value of the <see cref="PyFuncDef.ArrowExpr"/> member.
            /// </summary>
            public PyArrowExpr ArrowExpr
            {
                get => arrowExpr.Value;
                set => arrowExpr.SetValue(value, this);
            }
            /// <summary>
            /// Returns this <see cref="PyFuncDef.ArrowExpr"/> value as an *in-construction* instance.
            /// </summary>
            /// <typeparam name="TNode">The node type to create a builder of.</typeparam>
            /// <typeparam name="TBuilder">The builder type to use for constructing the node.</typeparam>
            /// <param name="factory">The node factory to use if a new node needs to be constructed.</param>
            /// <returns>A builder instance.</returns>
            public TBuilder GetArrowExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyArrowExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref arrowExpr);
            }
            /// <summary>
            /// Sets the a builder instance as the value of the <see cref="PyFuncDef.ArrowExpr"/> member.
            /// </summary>
            /// <typeparam name="TNode">The node type of the builder.</typeparam>
            /// <param name="builder">The builder instance to set.</param>
            public void SetArrowExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyArrowExpr
            {
                arrowExpr.SetBuilder(builder, this);
            }
            /// <summary>
            /// Create a new <see cref="MemberProxy{TBuilder}"/> instance that provides a convenient access to the members of the <see cref="PyFuncDef.ArrowExpr"/> member.
            /// </summary>
            public MemberProxy<PyArrowExpr> GetArrowExprSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.arrowExpr);
            }
            /// <summary>
            /// Gets or sets the value of the <see cref="PyFuncDef.BackSlash"/> member.
            /// </summary>
            public Nullable<bool> BackSlash
            {
                get => backSlash;
                set
                {
                    // As with Async, null here means "keep current" when there is an origin, and
                    // the modified flag is always raised.
                    backSlash = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Gets or sets the value of the <see cref="PyFuncDef.FuncTypeComment"/> member.
            /// </summary>
            public PyFuncTypeComment FuncTypeComment
            {
                get => funcTypeComment.Value;
                set => funcTypeComment.SetValue(value, this);
            }
            /// <summary>
            /// Returns this <see cref="PyFuncDef.FuncTypeComment"/> value as an *in-construction* instance.
            /// </summary>
            /// <typeparam name="TNode">The node type to create a builder of.</typeparam>
            /// <typeparam name="TBuilder">The builder type to use for constructing the node.</typeparam>
            /// <param name="factory">The node factory to use if a new node needs to be constructed.</param>
            /// <returns>A builder instance.</returns>
            public TBuilder GetFuncTypeCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyFuncTypeComment where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref funcTypeComment);
            }
            /// <summary>
            /// Sets the a builder instance as the value of the <see cref="PyFuncDef.FuncTypeComment"/> member.
            /// </summary>
            /// <typeparam name="TNode">The node type of the builder.</typeparam>
            /// <param name="builder">The builder instance to set.</param>
            public void SetFuncTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFuncTypeComment
            {
                funcTypeComment.SetBuilder(builder, this);
            }
            /// <summary>
            /// Create a new <see cref="MemberProxy{TBuilder}"/> instance that provides a convenient access to the members of the <see cref="PyFuncDef.FuncTypeComment"/> member.
            /// </summary>
            public MemberProxy<PyFuncTypeComment> GetFuncTypeCommentSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.funcTypeComment);
            }
            /// <summary>
            /// Gets or sets the value of the <see cref="PyFuncDef.Block"/> member.
            /// </summary>
            public PyBlock Block
            {
                get => block.Value;
                // Block can never be set to null, even when the builder has an origin, so a null
                // block cannot be used to mean "keep current" through this setter.
                set => block.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Block value can't be null."), this);
            }
            /// <summary>
            /// Returns this <see cref="PyFuncDef.Block"/> value as an *in-construction* instance.
            /// </summary>
            /// <typeparam name="TNode">The node type to create a builder of.</typeparam>
            /// <typeparam name="TBuilder">The builder type to use for constructing the node.</typeparam>
            /// <param name="factory">The node factory to use if a new node needs to be constructed.</param>
            /// <returns>A builder instance.</returns>
            public TBuilder GetBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyBlock where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref block);
            }
            /// <summary>
            /// Returns this <see cref="PyFuncDef.Block"/> value as an *in-construction* instance whenever possible.
            /// </summary>
            /// <returns>A builder instance.</returns>
            public PyBlock.Builder GetBlockBuilder()
            {
                // This uses the default block factory. The generic overload allows a block
                // subtype.
                return GetBlockBuilder(PyBlock.Factory);
            }
            /// <summary>
            /// Sets the a builder instance as the value of the <see cref="PyFuncDef.Block"/> member.
            /// </summary>
            /// <typeparam name="TNode">The node type of the builder.</typeparam>
            /// <param name="builder">The builder instance to set.</param>
            public void SetBlockBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock
            {
                block.SetBuilder(builder, this);
            }
            /// <summary>
            /// Create a new <see cref="MemberProxy{TBuilder}"/> instance that provides a convenient access to the members of the <see cref="PyFuncDef.Block"/> member.
            /// </summary>
            public MemberProxy<PyBlock> GetBlockSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.block);
            }
            /// <summary>
            /// Builds a new <see cref="PyFuncDef" /> instance with the configuration of this instance.
            /// </summary>
            /// <returns>A compund node instance.</returns>
            protected override PyFuncDef BuildImpl()
            {
                if (Origin != null)
                {
                    // When the builder has an origin, the node is rebuilt through Copy, so Def,
                    // Lpar, Rpar and Colon always come from the origin and cannot be changed
                    // through this builder. A member's pending sub-builder takes priority over its
                    // plain value. A null result falls back to the origin's value, because Copy
                    // treats null as "keep current".
                    return Origin.Copy(decorators: ((IBuilder<PyDecorators>)decorators.Builder)?.Build() ?? decorators.Value,
                    async: async,
                    name: name,
                    @params: ((IBuilder<PyParams>)@params.Builder)?.Build() ?? @params.Value,
                    arrowExpr: ((IBuilder<PyArrowExpr>)arrowExpr.Builder)?.Build() ?? arrowExpr.Value,
                    backSlash: backSlash,
                    funcTypeComment: ((IBuilder<PyFuncTypeComment>)funcTypeComment.Builder)?.Build() ?? funcTypeComment.Value,
                    block: ((IBuilder<PyBlock>)block.Builder)?.Build() ?? block.Value, trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin the node is emitted from scratch, so Def, the parentheses
                    // and Colon are produced by the emitter and not taken from the builder. Name
                    // and Block must be set before this call. A null for either surfaces as
                    // ArgumentNullException.
                    return PyEmit.Instance.FuncDef(
                    name: name,
                    decorators: ((IBuilder<PyDecorators>)decorators.Builder)?.Build() ?? decorators.Value,
                    async: async,
                    @params: ((IBuilder<PyParams>)@params.Builder)?.Build() ?? @params.Value,
                    arrowExpr: ((IBuilder<PyArrowExpr>)arrowExpr.Builder)?.Build() ?? arrowExpr.Value,
                    backSlash: backSlash,
                    funcTypeComment: ((IBuilder<PyFuncTypeComment>)funcTypeComment.Builder)?.Build() ?? funcTypeComment.Value,
                    block: ((IBuilder<PyBlock>)block.Builder)?.Build() ?? block.Value, comments: Comments
                    );
                }
                catch (ArgumentNullException ane)
                {
                    // The null-argument failure from the emitter is converted into the builder's
                    // missing-member exception. Callers therefore see which required member was
                    // never set rather than a bare parameter name.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
