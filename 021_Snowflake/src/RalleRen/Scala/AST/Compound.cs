/*
 * Defines two immutable syntax-tree node types for lambda expressions with one parameter. In the
 * first type that parameter is a named identifier, with an optional implicit keyword and an
 * optional type annotation; in the second it is an underscore. Both extend SclExprLambda, which
 * holds the shared new-line, arrow and body members. Nodes come from validating internal
 * constructors, from Copy (which the base-class CopyExprLambda and CopyExpr overrides route to) or
 * from SclEmit, and GetSlot exposes their children by position. Each type nests a Serializer that
 * writes and reads children in slot order, a Builder that either copies an origin node with edits
 * or emits a fresh node, and a lazily created Factory for error nodes and builders.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    #region SclExprLambdaId.cs

    /// <summary>
    /// Lambda node with one named parameter. Its slot order is Implicit, Id, ColonType, then the
    /// base members NewLines, RightArrow and Expr. GetSlot, Replace and the Serializer all use this
    /// same order, so a new member must be added to all three in the same position.
    /// </summary>
    public class SclExprLambdaId
        : SclExprLambda
    {
        public const string NodeName = /* AST.Node.Name */"ExprLambdaId";

        /// <summary>
        /// Reported as the nested Serializer's Key. It differs from the key of
        /// SclExprLambdaUnderscore.
        /// </summary>
        private const long uniqueKey = 637660196980930949L;

        #region Members

        /// <summary>
        /// Optional implicit keyword held in an Option. GetSlot, Copy and the Serializer all go
        /// through the Option's own Fill, HasValue and Serialize, so an empty value needs no
        /// special case there.
        /// </summary>
        [global::Zenletia.Common.AST.Compound.First]
        public readonly global::Zenletia.Common.AST.Option<SclKeyword> Implicit;

        /// <summary>
        /// Required parameter identifier: the validating constructor rejects null, and
        /// GetParameterNames returns its name as the only entry.
        /// </summary>
        public readonly SclIdent Id;

        /// <summary>
        /// Optional type annotation. HasTypeNames is true exactly when this holds a value, and
        /// GetParameterTypes reads the annotation's Type name through Value.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Option<SclColonType> ColonType;

        #endregion

        #region Node Implementation

        /// <inheritdoc cref="SclExprLambda.GetParameterNames"/>
        public override System.Collections.Generic.IList<string> GetParameterNames() =>
            new System.Collections.Generic.List<string> { Id.GetName() };

        /// <inheritdoc cref="SclExprLambda.HasTypeNames"/>
        public override bool HasTypeNames() => ColonType.HasValue;
        /// <inheritdoc cref="SclExprLambda.GetParameterTypes"/>
        public override System.Collections.Generic.IList<string> GetParameterTypes() =>
            new System.Collections.Generic.List<string> { ColonType.Value.Type.GetName() };

        /// <summary>
        /// C# allows no statements before a constructor initializer, so MemberValidation runs
        /// inside the argument list. It either throws or returns true, so the conditional always
        /// forwards id and never null. Implicit and colonType are Options and are not checked. The
        /// trailing 0 selects the protected overload, which stores the members without validating
        /// them again.
        /// </summary>
        internal SclExprLambdaId(
            global::Zenletia.Common.AST.Option<SclKeyword> @implicit,
            SclIdent id,
            global::Zenletia.Common.AST.Option<SclColonType> colonType,
            global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines,
            SclOperator rightArrow,
            SclExpr expr)
            : this(
                @implicit,
                MemberValidation(id, newLines, rightArrow, expr) ? id : null,
                colonType,
                newLines,
                rightArrow,
                expr,
                0)
        {
        }

        /// <summary>
        /// Checks the required members in the order id, newLines, rightArrow, expr and throws for
        /// the first null one. For example, with id set but both newLines and expr null, the
        /// reported name is NewLines. For a null expr the reported name is SclExpr.NodeName.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SclIdent id, global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines, SclOperator rightArrow, SclExpr expr)
        {
            var memberName =
                id is null
                    ? nameof(Id)
                    : newLines is null
                        ? nameof(NewLines)
                        : rightArrow is null
                            ? nameof(RightArrow)
                            : expr is null
                                ? SclExpr.NodeName
                                : null;
            if (!(memberName is null))
            {
                // The member name becomes the exception's ParamName, and the message names the
                // node type.
                throw new global::System.ArgumentNullException(memberName, $"{nameof(SclExprLambdaId)} must not contain null members.");
            }

            // Reached only when all four members are non-null. Returning true lets the caller use
            // the check inside a conditional expression.
            return true;
        }

        /// <summary>
        /// Unvalidated constructor. The __filler parameter only separates this overload from the
        /// internal one with the same leading parameters. The Serializer calls it, so deserialized
        /// nodes skip MemberValidation. The base stores the shared members and this class stores
        /// only its own three.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclExprLambdaId(
            global::Zenletia.Common.AST.Option<SclKeyword> @implicit,
            SclIdent id,
            global::Zenletia.Common.AST.Option<SclColonType> colonType,
            global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines,
            SclOperator rightArrow,
            SclExpr expr,
            int __filler)
            : base(
                newLines,
                rightArrow,
                expr,
                0)
        {
            Implicit = @implicit;
            Id = id;
            ColonType = colonType;
        }

        /// <summary>
        /// Same member assignment as the unvalidated constructor, but locationInfo is also passed
        /// by reference to the base together with the shared members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclExprLambdaId(
            ref global::Zenletia.Common.AST.LocationInfo locationInfo,
            global::Zenletia.Common.AST.Option<SclKeyword> @implicit,
            SclIdent id,
            global::Zenletia.Common.AST.Option<SclColonType> colonType,
            global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines,
            SclOperator rightArrow,
            SclExpr expr)
            : base(
                ref locationInfo,
                newLines,
                rightArrow,
                expr)
        {
            Implicit = @implicit;
            Id = id;
            ColonType = colonType;
        }

        /// <summary>
        /// Error-node constructor: only the location and isError flag reach the base, so Implicit,
        /// Id and ColonType are left unassigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclExprLambdaId(
            ref global::Zenletia.Common.AST.LocationInfo locationInfo,
            bool isError)
            : base(
                ref locationInfo,
                isError)
        {
        }

        /// <summary>
        /// Error node built from raw plain-atom text. The factory's text overload of
        /// CreateErrorNode calls this.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclExprLambdaId(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location; isError is always passed as true. The factory's location
        /// overload of CreateErrorNode calls this.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclExprLambdaId(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single PlainAtom through the base; the node's own members stay unassigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclExprLambdaId(global::Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
        #endregion
        #region Compound implementation

        /// <summary>
        /// Same constant as Builder.TypeId, so a builder and the nodes it produces report the same
        /// kind.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SclConstants.ExprLambdaId;
            }
        }

        /// <summary>
        /// Exposes children by position, 0 to 5, in declared order. Option and Sequence members
        /// fill the slot through their own Fill, while required nodes go through slot.Fill. Any
        /// other index throws ArgumentException, so this switch and SlotCount must change together.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return Implicit.Fill(ref slot);
                case 1: return slot.Fill(Id);
                case 2: return ColonType.Fill(ref slot);
                case 3: return NewLines.Fill(ref slot);
                case 4: return slot.Fill(RightArrow);
                case 5: return slot.Fill(Expr);
                default: throw new global::System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot. The 6 covers the three own members and the
        /// three base members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }

        #endregion
        #region Lazy instance creation

        /// <summary>
        /// Static, so every node of this type shares one factory. It is created on the first read
        /// of Factory and reused afterwards.
        /// </summary>
        static Factory124 factory;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new global::Zenletia.Common.AST.Factory<SclExprLambdaId, Builder> Factory
        {
            get { return factory ?? (factory = new Factory124()); }
        }

        /// <summary>
        /// Factory that turns error input into error nodes of this type and wraps existing nodes in
        /// Builders for editing.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class Factory124
            : global::Zenletia.Common.AST.Factory<SclExprLambdaId, Builder>
        {
            /// <summary>
            /// Delegates to the location constructor, which marks the node as an error.
            /// </summary>
            protected override SclExprLambdaId CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new SclExprLambdaId(ref location);
            }

            protected override SclExprLambdaId CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new SclExprLambdaId(text);
            }

            /// <summary>
            /// The builder starts with node as its Origin, so its BuildImpl copies node instead of
            /// emitting a fresh one.
            /// </summary>
            public override Builder CreateBuilder(SclExprLambdaId node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Factory methods

        /// <summary>
        /// Lets code holding only the base SclExprLambda copy this node with new lines and a new
        /// body. The named Copy arguments leave Implicit, Id and ColonType at default, so those are
        /// kept.
        /// </summary>
        [/* SharedCode.Property */global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclExprLambda CopyExprLambda(global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines, SclExpr expr, /* SharedCode.Parameter */global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(newLines: newLines, expr: expr, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Base SclExpr copy hook: only the new lines change, and every other member keeps its
        /// value through Copy's defaults.
        /// </summary>
        [/* SharedCode.Property */global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclExpr CopyExpr(global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines, /* SharedCode.Parameter */global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(newLines: newLines, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// An argument left at default keeps the current member: a null id, newLines or expr keeps
        /// Id, NewLines or Expr. A null colonType keeps ColonType, while an empty Option clears it.
        /// Implicit is tri-state: true inserts the implicit keyword, false removes it, null keeps
        /// the current value. RightArrow cannot be changed here.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclExprLambdaId Copy(bool? @implicit = default,
            SclIdent id = default,
            /* AST.CopyNullabilityAnnotations.NodeMember */ global::Zenletia.Common.AST.Option<SclColonType>? colonType = default,
            global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines = default,
            SclExpr expr = default,
            /* SharedCode.Parameter */global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // For example, Copy(@implicit: false) on a node that has the keyword yields
            // Option.Empty for Implicit and copies every other member unchanged.
            var copyNode = SclEmit.Instance.CreateExprLambdaId(
                /* AST.CopyTrivialExpression.MemberOfNodeType */@implicit == true ? (global::Zenletia.Common.AST.Option<SclKeyword>)Keyword.Implicit : @implicit == false ? global::Zenletia.Common.AST.Option.Empty : Implicit,
                id ?? Id,
                colonType != null ? colonType.Value : ColonType,
                /* AST.CopyTrivialExpression.NodeSequence */newLines ?? NewLines,
                RightArrow,
                expr ?? Expr);
            // Copy tracking runs after SclEmit has built the node, so the tracked node is the one
            // returned. The token source is null when the caller passes none.
            TrackCopy(copyNode, trackerTokenSource);
            return copyNode;
        }
        #endregion
        #region Replace Support

        /// <summary>
        /// Rebuilds the node with ctx.Apply run on every member in slot order. A replacement
        /// anywhere among the children therefore yields a new node from SclEmit, and this node's
        /// readonly fields stay untouched.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(/* AST.ReplaceContext.ReplaceContextType */global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateExprLambdaId(
                    ctx.Apply(Implicit),
                    ctx.Apply(Id),
                    ctx.Apply(ColonType),
                    ctx.Apply(NewLines),
                    ctx.Apply(RightArrow),
                    ctx.Apply(Expr));
        }

        #endregion
        #region Serialization Support

        /// <summary>
        /// Exported through System.ComponentModel.Composition as an ISerializerDelegate.
        /// WriteChildren and CreateObject must use the same member order, because CreateObject
        /// reads back by position what WriteChildren wrote. Options and Sequences use their own
        /// Serialize and Read; nodes go through ctx.Write and ctx.Read.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer
            : global::Zenletia.Common.AST.Compound.CompoundSerializer<SclExprLambdaId>
        {
            /// <summary>
            /// Returns the enclosing class's uniqueKey.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SclExprLambdaId node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Implicit.Serialize(ctx);
                ctx.Write(node.Id);
                node.ColonType.Serialize(ctx);
                node.NewLines.Serialize(ctx);
                ctx.Write(node.RightArrow);
                ctx.Write(node.Expr);
            }

            /// <summary>
            /// Reads members in WriteChildren order and calls the unvalidated constructor (trailing
            /// 0), so deserialization does not run MemberValidation again.
            /// </summary>
            protected override SclExprLambdaId CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SclExprLambdaId(
                        /* AST.ReadOption.Type */global::Zenletia.Common.AST.Option<SclKeyword>.Read(ctx),
                        (SclIdent)ctx.Read(),
                        global::Zenletia.Common.AST.Option<SclColonType>.Read(ctx),
                        /* AST.ReadSequence.Type */global::Zenletia.Common.AST.Sequence<SclPunctuator>.Read(ctx),
                        (SclOperator)ctx.Read(),
                        (SclExpr)ctx.Read(),
                        0);
            }
        }
        #endregion
        #region Builder Class

        /// <exclude />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder
            : global::Zenletia.Common.AST.CompoundBuilder<SclExprLambdaId>
        {
            /* AST.Builder.Member.Nullable */global::System.Nullable<bool> @implicit;
            /// <summary>
            /// Plain field. By contrast, colonType and expr are Member wrappers that can hold
            /// either a value or a nested builder.
            /// </summary>
            SclIdent id;
            /* AST.Builder.Member.Constructor ReadOnly */ global::Zenletia.Common.AST.BaseBuilder.Member<SclColonType> colonType;
            /// <summary>
            /// Sequence used by BuildImpl whenever no NewLinesBuilder has been created.
            /// </summary>
            global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines;
            /// <summary>
            /// Created on the first access to NewLinesBuilder. While it is non-null, its Build
            /// result takes precedence over newLines in BuildImpl.
            /// </summary>
            global::Zenletia.Common.AST.SequenceBuilder<SclPunctuator> newLinesBuilder;
            /* AST.Builder.Member.Constructor ReadOnly */ global::Zenletia.Common.AST.BaseBuilder.Member<SclExpr> expr;

            #region Constructors

            /// <summary>
            ///   Creates a new <see cref="Builder"/> instance.
            /// </summary>
            public Builder(SclExprLambdaId origin = default)
                : base(origin)
            {
                // With an origin, each present member is loaded, so BuildImpl's Copy call hands
                // the origin's own values back unless they were edited. Without an origin, every
                // field stays at its default and must be set before building.
                if (!(origin is null))
                {
                    /* AST.CopyConstructor */if (origin.Implicit.HasValue)
                    {
                        // A present keyword is recorded as true. When the keyword is absent,
                        // @implicit stays null; Copy reads null as keep-current, so an origin
                        // without the keyword still builds without it.
                        @implicit = origin.Implicit.HasValue;
                    }
                    id = origin.Id;
                    // Only a present annotation is loaded; an empty ColonType leaves the colonType
                    // wrapper without a value.
                    if (origin.ColonType.HasValue)
                    {
                        /* AST.CopyConstructor.ValueOption.NodeType */colonType.Value = origin.ColonType.Value;
                    }
                    newLines = origin.NewLines;
                    /* AST.CopyConstructor.Member.Constructor ReadOnly */expr.Value = origin.Expr;
                }
            }
            #endregion
            #region IBuilder Implementation

            /// <inheritdoc cref="CompoundBuilder{TNode}.TypeId"/>
            public override int TypeId => SclConstants.ExprLambdaId;

            /// <summary>
            ///   Gets or sets the value of <see cref="SclExprLambdaId.Implicit"/>
            /// </summary>
            /// <value>
            ///   <see langword="null"/> if the member is missing.
            /// </value>
            public /* AST.Builder.Member.Nullable */global::System.Nullable<bool> Implicit
            {
                get { return @implicit; }
                // Stores the tri-state flag and marks the builder modified. When building from an
                // origin, null means keep the origin's keyword.
                set
                {
                    @implicit = value;
                    SetModified();
                }
            }

            /// <summary>
            ///   Gets or sets the value of <see cref="SclExprLambdaId.Id"/>
            /// </summary>
            /// <value>
            ///   <see langword="null"/> if the member is missing.
            /// </value>
            public SclIdent Id
            {
                get { return id; }
                set
                {
                    // Null is refused only when there is no origin. With an origin, BuildImpl goes
                    // through Copy, which treats a null id as keep Origin.Id; a fresh build has no
                    // such fallback.
                    if (Origin is null && value == null)
                    {
                        throw new global::System.ArgumentNullException(
                            nameof(value),
                            "Id value can't be null.");
                    }

                    id = value;
                    SetModified();
                }
            }

            /* AST.Builder.Member.Slot */
            public SclColonType ColonType
            {
                get { return colonType.Value; }
                // SetValue receives this builder. Unlike the Expr setter there is no null check,
                // since the member is an Option on the node.
                set { colonType.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a typed builder for the annotation from the base GetBuilder. colonType is
            /// passed by reference, so GetBuilder can update the field itself rather than a copy of
            /// it.
            /// </summary>
            public TBuilder GetColonTypeBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclColonType
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclColonType, TNode, TBuilder>(factory, ref colonType);
            }

            /// <summary>
            /// Attaches an external builder. BuildImpl prefers a built result from
            /// colonType.Builder over colonType.Value.
            /// </summary>
            public void SetColonTypeBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SclColonType
            {
                colonType.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<SclColonType> GetColonTypeSlot()
            {
                // The ref-returning lambda makes the proxy read and write this builder's own
                // colonType field.
                return CreateMemberProxy<Builder, SclColonType>(this, builder => /* AST.Builder.Member.Proxy.MemberAccess.Lambda */ref builder.colonType);
            }

            /// <inheritdoc cref="SclExprLambdaId.NewLines"/>
            public global::Zenletia.Common.AST.SequenceBuilder<SclPunctuator> NewLinesBuilder
            {
                get
                {
                    // Wraps the current newLines on first access. Later reads return the same
                    // builder, and BuildImpl then uses its Build result in place of newLines.
                    return newLinesBuilder ?? (newLinesBuilder = CreateSequenceBuilder<SclPunctuator>(newLines));
                }
            }

            /// <inheritdoc cref="SclExprLambdaId.NewLines"/>
            public /* AST.Builder.SequenceMember.Type */global::Zenletia.Common.AST.Sequence<SclPunctuator> NewLines
            {
                get { return newLines; }
                // Assigning a whole sequence discards any NewLinesBuilder. Otherwise BuildImpl
                // would keep building from the old builder and ignore the new value.
                set { newLines = value; SetModified(); newLinesBuilder = null; }
            }

            /* AST.Builder.Member.Slot */
            public SclExpr Expr
            {
                get { return expr.Value; }
                // Null is rejected before SetValue, so Expr is required whether or not there is an
                // origin, unlike Id.
                set { expr.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclExpr
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Same ref-passing pattern as GetColonTypeBuilder, applied to the expr member.
                return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SclExpr
            {
                expr.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<SclExpr> GetExprSlot()
            {
                // Proxy over the expr field through a ref-returning lambda, so writes go to this
                // builder.
                return CreateMemberProxy<Builder, SclExpr>(this, builder => /* AST.Builder.Member.Proxy.MemberAccess.Lambda */ref builder.expr);
            }

            /// <summary>
            /// Has two paths. With an Origin, the edits go through Origin.Copy, whose null
            /// arguments keep the origin's members. Without one, SclEmit emits a fresh node that
            /// carries the builder's Comments. An ArgumentNullException from a missing required
            /// member is turned into the exception returned by GetMissingMemberException.
            /// </summary>
            protected override SclExprLambdaId BuildImpl()
            {
                // For example, on a builder made from an existing node where only NewLines was
                // reassigned, id and @implicit still hold the loaded values, so Copy changes only
                // the new lines.
                if (Origin != null)
                {
                    // AST.DynamicNodeBuilder
                    return Origin.Copy(
                        /* AST.BuilderBuildCall.ExposedMember.Nullable */@implicit: @implicit,
                        id: id,
                        colonType: /* AST.BuilderBuildCall.ExposedMember.NullableOverload */((global::Zenletia.Common.AST.IBuilder<SclColonType>)colonType.Builder)?.Build() ?? colonType.Value,
                        newLines: /* AST.BuilderBuildCall.ExposedMember.SequenceOverload */newLinesBuilder?.Build() ?? newLines,
                        expr: /* AST.BuilderBuildCall.ExposedMember.Builder */expr.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                }
                // The try covers only the fresh-build path; exceptions from Origin.Copy pass
                // through unchanged.
                try
                {
                    // The argument order here differs from slot order: id and the body come first,
                    // then the optional flag, annotation, new lines and Comments.
                    return SclEmit.Instance.ExprLambdaId(
                        /* AST.BuilderBuildCall.ExposedMember.BuilderProperty */id,
                        expr.GetValue(),
                        /* AST.BuilderBuildCall.ExposedMember.Nullable */@implicit,
                        /* AST.BuilderBuildCall.ExposedMember.NullableOverload */((global::Zenletia.Common.AST.IBuilder<SclColonType>)colonType.Builder)?.Build() ?? colonType.Value,
                        /* AST.BuilderBuildCall.ExposedMember.SequenceOverload */newLinesBuilder?.Build() ?? newLines,
                        Comments);
                }
                catch (global::System.ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }

            #endregion
        }
        #endregion
    }

    #endregion
    #region SclExprLambdaUnderscore.cs

    /// <summary>
    /// Lambda node whose single parameter is an underscore punctuator. It has no annotation or
    /// implicit keyword, so its slots are Underscore followed by the base members NewLines,
    /// RightArrow and Expr.
    /// </summary>
    public class SclExprLambdaUnderscore
        : SclExprLambda
    {
        public const string NodeName = /* AST.Node.Name */"ExprLambdaUnderscore";

        /// <summary>
        /// Reported as the nested Serializer's Key; it differs from the key of SclExprLambdaId.
        /// </summary>
        private const long uniqueKey = 637660196980940944L;

        #region Members

        /// <summary>
        /// Required punctuator; its Text is the only parameter name that GetParameterNames returns.
        /// GetParameterTypes returns an empty list.
        /// </summary>
        [global::Zenletia.Common.AST.Compound.First]
        public readonly SclPunctuator Underscore;

        #endregion

        #region Node Implementation

        /// <inheritdoc cref="SclExprLambda.GetParameterNames"/>
        public override System.Collections.Generic.IList<string> GetParameterNames() =>
            new System.Collections.Generic.List<string> { Underscore.Text };

        /// <inheritdoc cref="SclExprLambda.GetParameterTypes"/>
        public override System.Collections.Generic.IList<string> GetParameterTypes() =>
            new System.Collections.Generic.List<string> { };

        /// <inheritdoc cref="SclExprLambda.HasTypeNames"/>
        public override bool HasTypeNames() => false;

        /// <summary>
        /// Uses the same pattern as SclExprLambdaId. MemberValidation throws or returns true, so
        /// underscore is always forwarded, and the trailing 0 selects the unvalidated overload.
        /// </summary>
        internal SclExprLambdaUnderscore(SclPunctuator underscore, global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines, SclOperator rightArrow, SclExpr expr)
            : this(
                MemberValidation(underscore, newLines, rightArrow, expr) ? underscore : null,
                newLines,
                rightArrow,
                expr,
                0)
        {
        }

        /// <summary>
        /// Reports the first null of underscore, newLines, rightArrow and expr, in that order. For
        /// example, when only rightArrow is null, the ArgumentNullException names RightArrow.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPunctuator underscore, global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines, SclOperator rightArrow, SclExpr expr)
        {
            var memberName =
                underscore is null
                    ? nameof(Underscore)
                    : newLines is null
                        ? nameof(NewLines)
                        : rightArrow is null
                            ? nameof(RightArrow)
                            : expr is null
                                ? SclExpr.NodeName
                                : null;
            if (!(memberName is null))
            {
                throw new global::System.ArgumentNullException(memberName, $"{nameof(SclExprLambdaUnderscore)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unvalidated constructor, also used by the Serializer. Only Underscore is stored here;
        /// the base takes the rest.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclExprLambdaUnderscore(
            SclPunctuator underscore,
            global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines,
            SclOperator rightArrow,
            SclExpr expr,
            int __filler)
            : base(
                newLines,
                rightArrow,
                expr,
                0)
        {
            Underscore = underscore;
        }

        /// <summary>
        /// Validating constructor that also carries a location. Validation runs in the argument
        /// list before control passes to the located protected overload, which stores the members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclExprLambdaUnderscore(SclPunctuator underscore, global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines, SclOperator rightArrow, SclExpr expr, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(underscore, newLines, rightArrow, expr) ? underscore : null,
                newLines,
                rightArrow,
                expr)
        {
        }

        /// <summary>
        /// Located constructor without validation. It hands the shared members and the location to
        /// the base and stores Underscore.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclExprLambdaUnderscore(
            ref global::Zenletia.Common.AST.LocationInfo locationInfo,
            SclPunctuator underscore,
            global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines,
            SclOperator rightArrow,
            SclExpr expr)
            : base(
                ref locationInfo,
                newLines,
                rightArrow,
                expr)
        {
            Underscore = underscore;
        }

        /// <summary>
        /// Error-node constructor; Underscore is left unassigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclExprLambdaUnderscore(
            ref global::Zenletia.Common.AST.LocationInfo locationInfo,
            bool isError)
            : base(
                ref locationInfo,
                isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; the factory's text overload of CreateErrorNode calls
        /// this.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclExprLambdaUnderscore(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with isError always true.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclExprLambdaUnderscore(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclExprLambdaUnderscore(global::Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
        #endregion
        #region Compound implementation

        /// <summary>
        /// Same constant as this type's Builder.TypeId.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SclConstants.ExprLambdaUnderscore;
            }
        }

        /// <summary>
        /// Slots 0 to 3 hold Underscore, NewLines, RightArrow and Expr. NewLines fills through the
        /// Sequence's own Fill. Any other index throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Underscore);
                case 1: return NewLines.Fill(ref slot);
                case 2: return slot.Fill(RightArrow);
                case 3: return slot.Fill(Expr);
                default: throw new global::System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Four, matching the cases in GetSlot; change both together.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        #endregion
        #region Lazy instance creation

        /// <summary>
        /// Static and shared by every node of this type; created on the first read of Factory.
        /// </summary>
        static Factory125 factory;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new global::Zenletia.Common.AST.Factory<SclExprLambdaUnderscore, Builder> Factory
        {
            get { return factory ?? (factory = new Factory125()); }
        }

        /// <summary>
        /// Factory for error nodes and builders of this type.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class Factory125
            : global::Zenletia.Common.AST.Factory<SclExprLambdaUnderscore, Builder>
        {
            protected override SclExprLambdaUnderscore CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new SclExprLambdaUnderscore(ref location);
            }

            protected override SclExprLambdaUnderscore CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new SclExprLambdaUnderscore(text);
            }

            /// <summary>
            /// The builder starts with node as its Origin, so its BuildImpl copies node.
            /// </summary>
            public override Builder CreateBuilder(SclExprLambdaUnderscore node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Factory methods

        [/* SharedCode.Property */global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclExprLambda CopyExprLambda(global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines, SclExpr expr, /* SharedCode.Parameter */global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            // Positional call: newLines and expr map to Copy's first two parameters. The
            // underscore and arrow are always kept from this node.
            return this.Copy(newLines, expr, trackerTokenSource);
        }

        [/* SharedCode.Property */global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclExpr CopyExpr(global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines, /* SharedCode.Parameter */global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            // expr is left at default, so Copy keeps Expr and only the new lines change.
            return this.Copy(newLines, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Underscore and RightArrow always come from this node; only newLines and expr can change,
        /// and null keeps the current value. SclEmit builds the new node, which then goes through
        /// TrackCopy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclExprLambdaUnderscore Copy(
            global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines = default,
            SclExpr expr = default,
            /* SharedCode.Parameter */global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copyNode = SclEmit.Instance.CreateExprLambdaUnderscore(
                Underscore,
                /* AST.CopyTrivialExpression.NodeSequence */newLines ?? NewLines,
                RightArrow,
                expr ?? Expr);
            TrackCopy(copyNode, trackerTokenSource);
            return copyNode;
        }
        #endregion
        #region Replace Support

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(/* AST.ReplaceContext.ReplaceContextType */global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies ctx to all four members in slot order and emits a new node instead of
            // changing this one.
            return SclEmit.Instance.CreateExprLambdaUnderscore(
                    ctx.Apply(Underscore),
                    ctx.Apply(NewLines),
                    ctx.Apply(RightArrow),
                    ctx.Apply(Expr));
        }

        #endregion
        #region Serialization Support

        /// <summary>
        /// Exported as an ISerializerDelegate. It writes Underscore, NewLines, RightArrow and Expr
        /// and reads them back in that same order.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer
            : global::Zenletia.Common.AST.Compound.CompoundSerializer<SclExprLambdaUnderscore>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SclExprLambdaUnderscore node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Underscore);
                node.NewLines.Serialize(ctx);
                ctx.Write(node.RightArrow);
                ctx.Write(node.Expr);
            }

            protected override SclExprLambdaUnderscore CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads members in write order and calls the unvalidated constructor (trailing 0),
                // so the members read back are not checked by MemberValidation.
                return new SclExprLambdaUnderscore(
                        (SclPunctuator)ctx.Read(),
                        /* AST.ReadSequence.Type */global::Zenletia.Common.AST.Sequence<SclPunctuator>.Read(ctx),
                        (SclOperator)ctx.Read(),
                        (SclExpr)ctx.Read(),
                        0);
            }
        }
        #endregion
        #region Builder Class

        /// <exclude />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder
            : global::Zenletia.Common.AST.CompoundBuilder<SclExprLambdaUnderscore>
        {
            /// <summary>
            /// The builder has no Underscore field. With an origin, Copy takes the underscore from
            /// Origin; a fresh build passes only the body, new lines and Comments to SclEmit.
            /// </summary>
            global::Zenletia.Common.AST.Sequence<SclPunctuator> newLines;
            /// <summary>
            /// Created lazily. While non-null, it takes precedence over newLines in BuildImpl.
            /// </summary>
            global::Zenletia.Common.AST.SequenceBuilder<SclPunctuator> newLinesBuilder;
            /* AST.Builder.Member.Constructor ReadOnly */ global::Zenletia.Common.AST.BaseBuilder.Member<SclExpr> expr;

            #region Constructors

            /// <summary>
            ///   Creates a new <see cref="Builder"/> instance.
            /// </summary>
            public Builder(SclExprLambdaUnderscore origin = default)
                : base(origin)
            {
                // Only NewLines and Expr are loaded from the origin; the underscore and arrow stay
                // with Origin and Copy reuses them.
                if (!(origin is null))
                {
                    /* AST.CopyConstructor */newLines = origin.NewLines;
                    /* AST.CopyConstructor.Member.Constructor ReadOnly */expr.Value = origin.Expr;
                }
            }
            #endregion
            #region IBuilder Implementation

            /// <inheritdoc cref="CompoundBuilder{TNode}.TypeId"/>
            public override int TypeId => SclConstants.ExprLambdaUnderscore;

            /// <inheritdoc cref="SclExprLambdaUnderscore.NewLines"/>
            public global::Zenletia.Common.AST.SequenceBuilder<SclPunctuator> NewLinesBuilder
            {
                get
                {
                    // Wraps the current newLines on first access. From then on, BuildImpl uses
                    // this builder's result.
                    return newLinesBuilder ?? (newLinesBuilder = CreateSequenceBuilder<SclPunctuator>(newLines));
                }
            }

            /// <inheritdoc cref="SclExprLambdaUnderscore.NewLines"/>
            public /* AST.Builder.SequenceMember.Type */global::Zenletia.Common.AST.Sequence<SclPunctuator> NewLines
            {
                get { return newLines; }
                // Replacing the sequence drops any existing NewLinesBuilder so that BuildImpl sees
                // the new value.
                set { newLines = value; SetModified(); newLinesBuilder = null; }
            }

            /* AST.Builder.Member.Slot */
            public SclExpr Expr
            {
                get { return expr.Value; }
                // Null is rejected, so a body is always required.
                set { expr.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclExpr
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SclExpr
            {
                expr.SetBuilder(builder, this);
            }

            public global::Zenletia.Common.AST.MemberProxy<SclExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, SclExpr>(this, builder => /* AST.Builder.Member.Proxy.MemberAccess.Lambda */ref builder.expr);
            }

            /// <summary>
            /// With an Origin, applies the new lines and body through Origin.Copy. Without one,
            /// SclEmit emits a node from the body, new lines and Comments.
            /// </summary>
            protected override SclExprLambdaUnderscore BuildImpl()
            {
                if (Origin != null)
                {
                    // AST.DynamicNodeBuilder
                    return Origin.Copy(
                        /* AST.BuilderBuildCall.ExposedMember.SequenceOverload */newLinesBuilder?.Build() ?? newLines,
                        /* AST.BuilderBuildCall.ExposedMember.Builder */expr.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                }
                // Only the fresh-build path is wrapped. A missing required member surfaces as an
                // ArgumentNullException, which is converted by GetMissingMemberException.
                try
                {
                    return SclEmit.Instance.ExprLambdaUnderscore(
                        expr.GetValue(),
                        /* AST.BuilderBuildCall.ExposedMember.SequenceOverload */newLinesBuilder?.Build() ?? newLines,
                        Comments);
                }
                catch (global::System.ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }

            #endregion
        }
        #endregion
    }

    #endregion
}
