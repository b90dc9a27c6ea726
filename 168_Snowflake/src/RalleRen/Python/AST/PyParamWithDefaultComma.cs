namespace Snowflake.SnowConvert.Python.AST {
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    /// <summary>
    /// ParamWithDefaultComma compound node.
    /// </summary>
    public class PyParamWithDefaultComma : PyParamWithDefault {
        
        /// <summary>
        /// Name of this node.
        /// </summary>
        public const string NodeName = "ParamWithDefaultComma";
        
        #region Content members
        
        /// <summary>
        /// Gets the comma.
        /// </summary>
        public readonly PyPunctuator Comma;
        
        /// <summary>
        /// Gets backSlash.
        /// </summary>
        public readonly Option<PyPunctuator> BackSlash;
        #endregion
        
        #region Constructors
        /// <summary>
        /// Creates a new <see cref="PyParamWithDefaultComma"/>.
        /// </summary>
        /// <param name="param">Value for Param slot.</param>
        /// <param name="default">Value for Default slot.</param>
        /// <param name="comma">Value for Comma slot.</param>
        /// <param name="backSlash">Value for BackSlash slot.</param>
        /// <param name="typeComment">Value for TypeComment slot.</param>
        [ExcludeFromCodeCoverage]
        internal PyParamWithDefaultComma(
                PyParam param,
                PyDefault @default,
                PyPunctuator comma,
                Option<PyPunctuator> backSlash,
                Option<PyTypeComment> typeComment)
            : this((MemberValidation(param, @default, comma) ? param : null), @default, comma,backSlash,typeComment, 0) {
        }
        
        /// <summary>
        /// Shared null check for the public constructors. It runs inside the constructor
        /// initializer, before the base constructor, so a missing required member throws
        /// ArgumentNullException naming that slot before any node state is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
                PyParam param,
                PyDefault @default,
                PyPunctuator comma) {
            // Only the first null member is reported, checked in slot order Param, Default, Comma.
            // BackSlash and TypeComment are Options and are never checked here.
            string nullMember = (param is null) ? "Param" : ((@default is null) ? "Default" : ((comma is null) ? "Comma" : null));
            if (nullMember is not null)
                throw new ArgumentNullException(nullMember, "PyParamWithDefaultComma must not contain null members.");
            // Always true when it returns, so the caller's conditional always passes param through
            // unchanged; the check exists only for its throwing side effect.
            return true;
        }
        
        /// <summary>
        /// Unchecked constructor used after validation and by the serializer. The trailing int only
        /// tells this overload apart from the public one with the same member types, and its value
        /// is ignored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamWithDefaultComma(
                PyParam param,
                PyDefault @default,
                PyPunctuator comma,
                Option<PyPunctuator> backSlash,
                Option<PyTypeComment> typeComment,
                int __filler)
            : base(param,@default,typeComment, 0) {
            // Comma and BackSlash are set here because the base class stores only Param, Default
            // and TypeComment.
            this.Comma = comma;
            this.BackSlash = backSlash;
        }
        
        
        /// <summary>
        /// Creates a new <see cref="PyParamWithDefaultComma"/>.
        /// </summary>
        /// <param name="param">Value for Param slot.</param>
        /// <param name="default">Value for Default slot.</param>
        /// <param name="comma">Value for Comma slot.</param>
        /// <param name="backSlash">Value for BackSlash slot.</param>
        /// <param name="typeComment">Value for TypeComment slot.</param>
        /// <param name="locationInfo">Location information of node.</param>
        [ExcludeFromCodeCoverage]
        internal PyParamWithDefaultComma(
                PyParam param,
                PyDefault @default,
                PyPunctuator comma,
                Option<PyPunctuator> backSlash,
                Option<PyTypeComment> typeComment,
                ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(param, @default, comma) ? param : null), @default, comma, backSlash, typeComment) {
        }
        
        /// <summary>
        /// Unchecked located constructor. The ref LocationInfo comes first so this signature
        /// differs from the internal overload, which takes it last.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamWithDefaultComma(
                ref LocationInfo locationInfo,
                PyParam param,
                PyDefault @default,
                PyPunctuator comma,
                Option<PyPunctuator> backSlash,
                Option<PyTypeComment> typeComment)
            : base(ref locationInfo,param,@default,typeComment) {
            this.Comma = comma;
            this.BackSlash = backSlash;
        }
        
        
        /// <summary>
        /// Creates a new <see cref="PyParamWithDefaultComma"/>.
        /// </summary>
        /// <param name="locationInfo">Location information of node.</param>
        /// <param name="isError">Value indicating if this is an error node.</param>
        [ExcludeFromCodeCoverage]
        protected PyParamWithDefaultComma(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Creates a new <see cref="PyParamWithDefaultComma"/>.
        /// </summary>
        /// <param name="text">Text of node.</param>
        [ExcludeFromCodeCoverage]
        protected internal PyParamWithDefaultComma(Sequence<PlainAtom> text)
            : base(text) {
        }
        
        /// <summary>
        /// Creates a new <see cref="PyParamWithDefaultComma"/>.
        /// </summary>
        /// <param name="locationInfo">Location information.</param>
        [ExcludeFromCodeCoverage]
        protected internal PyParamWithDefaultComma(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true) {
        }
        
        /// <summary>
        /// Re-creates a <see cref="PyParamWithDefaultComma"/> after serialization.
        /// </summary>
        /// <param name="node">Parent node for atomic node copy.</param>
        [ExcludeFromCodeCoverage]
        protected PyParamWithDefaultComma(PlainAtom node)
            : base(node) {
        }
        #endregion
        
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return PyConstants.ParamWithDefaultComma;
            }
        }
        
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Slot indices must match the order used by WriteChildren and CreateObject: Param,
            // Default, Comma, BackSlash, TypeComment. SlotCount is 5.
            switch (index) {
            case 0:
                return slot.Fill(this.Param);
            case 1:
                return slot.Fill(this.Default);
            case 2:
                return slot.Fill(this.Comma);
            case 3:
                // BackSlash and TypeComment are Options and fill the slot themselves, so an empty
                // Option still takes up its index.
                return this.BackSlash.Fill(ref slot);
            case 4:
                return this.TypeComment.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        
        /// <summary>
        /// Factory for <see cref="PyParamWithDefaultComma"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyParamWithDefaultComma, PyParamWithDefaultComma.Builder> Factory =>
            factory ?? (factory = new Factory464());

        /// <summary>
        /// Factory implementation class for <see cref="PyParamWithDefaultComma"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class Factory464 : Factory<PyParamWithDefaultComma, PyParamWithDefaultComma.Builder> {
            
            /// <inheritdoc/>
            protected override PyParamWithDefaultComma CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) {
                return new PyParamWithDefaultComma(ref location);
            }
            
            /// <inheritdoc/>
            protected override PyParamWithDefaultComma CreateErrorNode(Sequence<PlainAtom> text) {
                return new PyParamWithDefaultComma(text);
            }

            /// <inheritdoc/>
            public override PyParamWithDefaultComma.Builder CreateBuilder(PyParamWithDefaultComma node) {
                return new PyParamWithDefaultComma.Builder(node);
            }
        }
        
        /// <summary>
        /// Serialization delegate for <see cref="PyParamWithDefaultComma"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<PyParamWithDefaultComma> {
            
            /// <inheritdoc/>
            public override long Key => uniqueKey;
            
            /// <inheritdoc/>
            protected override void WriteChildren(PyParamWithDefaultComma node, SerializerContext context) {
                // The write order is the on-disk format. CreateObject reads in the same order, so
                // reordering either side corrupts existing serialized data.
                context.Write(node.Param);
                context.Write(node.Default);
                context.Write(node.Comma);
                node.BackSlash.Serialize(context);
                node.TypeComment.Serialize(context);
            }
            
            /// <inheritdoc/>
            protected override PyParamWithDefaultComma CreateObject(SerializerContext context) {
                // Uses the unchecked constructor, so a deserialized node skips the null check and
                // takes whatever members were stored.
                return new PyParamWithDefaultComma((PyParam)context.Read() ,(PyDefault)context.Read() ,(PyPunctuator)context.Read() ,Option<PyPunctuator>.Read(context) ,Option<PyTypeComment>.Read(context), 0);
            }
        }
        
        #region Implementation
        
        private static PyParamWithDefaultComma.Factory464 factory;
        /// <summary>
        /// Key that identifies this node type in the serialized stream. Changing it makes data
        /// written earlier unreadable for this type.
        /// </summary>
        private const long uniqueKey = 638309936253334370;
        
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override PyParamWithDefault CopyParamWithDefault(PyParam param, PyDefault @default, Nullable<Option<PyTypeComment>> typeComment, ICopyTrackerTokenSource trackerTokenSource) {
            // Lets base-class copying go through this type's Copy, so Comma and BackSlash are kept
            // when only the inherited members change.
            return Copy(param: param, @default: @default, typeComment: typeComment, trackerTokenSource: trackerTokenSource);
        }
        
        /// <summary>
        /// Builder class for <see cref="PyParamWithDefaultComma"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyParamWithDefaultComma> {
            private Member<PyParam> param;
            private Member<PyDefault> @default;
            /// <summary>
            /// The builder keeps only whether a backslash is present, not the punctuator itself.
            /// Null means "keep the origin's value" when copying.
            /// </summary>
            private Nullable<bool> backSlash;
            private Member<PyTypeComment> typeComment;

            /// <summary>Creates new builder.</summary>
            /// <param name="origin">Initial node for the builder.</param>
            public Builder(
                    PyParamWithDefaultComma origin = null) : base(origin)
            {
                if (origin is not null) {
                    this.param.Value = origin.Param;
                    this.@default.Value = origin.Default;
                    // Set only when the origin has one, so a missing backslash leaves the field
                    // null rather than false.
                    if (origin.BackSlash.HasValue) {
                        this.backSlash = origin.BackSlash.HasValue;
                    }
                    if (origin.TypeComment.HasValue) {
                        this.typeComment.Value = origin.TypeComment.Value;
                    }
                }
            }

            
            /// <inheritdoc/>
            public override int TypeId {
                get {
                    return PyConstants.ParamWithDefaultComma;
                }
            }
            #region Content members
            
            /// <summary>Gets or sets param.</summary>
            public PyParam Param {
                get {
                    return param.Value;
                }
                set {
                    // Param is required, so null is rejected here instead of failing later at
                    // build time.
                    param.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Param value can't be null."), this);
                }
            }
            
            /// <summary>Gets param member builder.</summary>
            /// <typeparam name="TNode">Node type.</typeparam>
            /// <typeparam name="TBuilder">Builder type.</typeparam>
            /// <param name="factory">Node factory.</param>
            /// <returns>Node member builder.</returns>
            public TBuilder GetParamBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : PyParam
                 where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder<PyParam, TNode, TBuilder>(factory, ref param);
            }
            
            /// <summary>Sets param builder.</summary>
            /// <typeparam name="TNode">Node type.</typeparam>
            /// <param name="builder">Builder instance.</param>
            public void SetParamBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyParam {
                param.SetBuilder(builder, this);
            }
            
            /// <summary>Gets param slot.</summary>
            /// <returns>Param proxy instance.</returns>
            public MemberProxy<PyParam> GetParamSlot() {
                return CreateMemberProxy(this, static b => ref b.param);
            }
            
            /// <summary>Gets or sets default.</summary>
            public PyDefault Default {
                get {
                    return @default.Value;
                }
                set {
                    @default.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Default value can't be null."), this);
                }
            }
            
            /// <summary>Gets default member builder.</summary>
            /// <typeparam name="TNode">Node type.</typeparam>
            /// <typeparam name="TBuilder">Builder type.</typeparam>
            /// <param name="factory">Node factory.</param>
            /// <returns>Node member builder.</returns>
            public TBuilder GetDefaultBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : PyDefault
                 where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder<PyDefault, TNode, TBuilder>(factory, ref @default);
            }
            
            /// <summary>Sets default builder.</summary>
            /// <typeparam name="TNode">Node type.</typeparam>
            /// <param name="builder">Builder instance.</param>
            public void SetDefaultBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyDefault {
                @default.SetBuilder(builder, this);
            }
            
            /// <summary>Gets default slot.</summary>
            /// <returns>Default proxy instance.</returns>
            public MemberProxy<PyDefault> GetDefaultSlot() {
                return CreateMemberProxy(this, static b => ref b.@default);
            }
            
            /// <summary>Gets or sets BackSlash field.</summary>
            public Nullable<bool> BackSlash {
                get {
                    return backSlash;
                }
                set {
                    backSlash = value;
                    // Plain field with no member tracking, so the builder has to be marked
                    // modified by hand.
                    SetModified();
                }
            }
            
            /// <summary>Gets or sets typeComment.</summary>
            public PyTypeComment TypeComment {
                get {
                    return typeComment.Value;
                }
                set {
                    // TypeComment is optional, so null is accepted here, unlike Param and Default.
                    typeComment.SetValue(value, this);
                }
            }
            
            /// <summary>Gets typeComment member builder.</summary>
            /// <typeparam name="TNode">Node type.</typeparam>
            /// <typeparam name="TBuilder">Builder type.</typeparam>
            /// <param name="factory">Node factory.</param>
            /// <returns>Node member builder.</returns>
            public TBuilder GetTypeCommentBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : PyTypeComment
                 where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder<PyTypeComment, TNode, TBuilder>(factory, ref typeComment);
            }
            
            /// <summary>Sets typeComment builder.</summary>
            /// <typeparam name="TNode">Node type.</typeparam>
            /// <param name="builder">Builder instance.</param>
            public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyTypeComment {
                typeComment.SetBuilder(builder, this);
            }
            
            /// <summary>Gets typeComment slot.</summary>
            /// <returns>TypeComment proxy instance.</returns>
            public MemberProxy<PyTypeComment> GetTypeCommentSlot() {
                return CreateMemberProxy(this, static b => ref b.typeComment);
            }
            
            #endregion
            /// <inheritdoc/>
            protected override PyParamWithDefaultComma BuildImpl() {
                // With an origin, the node is rebuilt through Copy. The origin's Comma is kept and
                // the copy is linked to the builder's tracker token.
                if (Origin is not null) {
                    return Origin.Copy(
                        param: param.GetValue(),
                        @default: @default.GetValue(),
                        backSlash: backSlash,
                        typeComment: typeComment.Builder?.Build() ?? typeComment.Value,
                        trackerTokenSource: CopyTrackerToken
                    );
                }
                try {
                    return
                        PyEmit.Instance.ParamWithDefaultComma(
                            param.GetValue(),
                            @default.GetValue(),
                            backSlash,
                            typeComment.Builder?.Build() ?? typeComment.Value,
                            Comments);
                } catch (ArgumentNullException ex) {
                    // Turns a null required member into the builder's missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        
        
        /// <summary>
        /// Create a copy of this node with arbitrary changes.
        /// </summary>
        /// <param name="param">Optional new value for Param.</param>
        /// <param name="default">Optional new value for Default.</param>
        /// <param name="backSlash">Optional new value for BackSlash.</param>
        /// <param name="typeComment">Optional new value for TypeComment.</param>
        /// <param name="trackerTokenSource">Liked copy tracker, if any.</param>
        /// <returns>A copy of this node with the specified changes.</returns>
        [ExcludeFromCodeCoverage]
        public PyParamWithDefaultComma Copy(
                PyParam param = null,
                PyDefault @default = null,
                Nullable<bool> backSlash = default,
                Nullable<Option<PyTypeComment>> typeComment = default,
                ICopyTrackerTokenSource trackerTokenSource = null) {
            // Null arguments keep the current values. Comma can never be replaced through Copy.
            var newNode = global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateParamWithDefaultComma(
                param: param ?? this.Param,
                @default: @default ?? this.Default,
                comma: this.Comma,
                backSlash: (backSlash.HasValue ? (backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty) : this.BackSlash),
                typeComment: (typeComment.HasValue ? typeComment.Value : this.TypeComment));
            // Links the copy to its source so copy tracking can follow it.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Every slot, Comma included, passes through the replacer, unlike Copy.
            return global::Snowflake.SnowConvert.Python.AST.PyEmit.Instance.CreateParamWithDefaultComma(
                param: ctx.Apply(this.Param),
                @default: ctx.Apply(this.Default),
                comma: ctx.Apply(this.Comma),
                backSlash: ctx.Apply(this.BackSlash),
                typeComment: ctx.Apply(this.TypeComment));
        }
        #endregion
    }
}
