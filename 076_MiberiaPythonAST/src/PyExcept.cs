namespace Miberia.Python.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    /// <summary>
    /// Type of <c>PySmallStat</c> node.
    /// </summary>
    public class PyExcept : PySmallStat
    {
        /// <summary>
        /// Builder class that is used for construction and modification of a new <c>PyExcept</c>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyExcept>
        {
            /// <summary>
            /// ExprAsName is optional. An unset value means the clause has no expression or name
            /// part.
            /// </summary>
            private BaseBuilder.Member<PyExprAsName> exprAsName;
            private BaseBuilder.Member<PyBlock> body;

            public Builder(PyExcept origin = null)
                : base(origin)
            {
                // ExprAsName is copied only when the origin has one, so an origin without it
                // leaves the builder empty.
                if (origin != null)
                {
                    if (origin.ExprAsName.HasValue) this.exprAsName.Value = origin.ExprAsName.Value;
                    this.body.Value = origin.Body;
                }
            }
            
            public override int TypeId
            {
                get { return PyConstants.Except; }
            }
            
            public PyExprAsName ExprAsName
            {
                get { return this.exprAsName.Value; }
                // Unlike Body, this setter accepts null, because the member is optional.
                set { this.exprAsName.SetValue(value, this); }
            }
            
            public TBuilder GetExprAsNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExprAsName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<PyExprAsName, TNode, TBuilder>(factory, ref this.exprAsName);
            }

            /// <summary>
            /// Sets <c>ExprAsName</c> child node to be defined by a Builder.
            /// </summary>
            /// <param name="builder">The Builder instance to use to build the referenced child node when <c>Build</c> is called.</param>
            public void SetExprAsNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExprAsName
            {
                this.exprAsName.SetBuilder(builder, this);
            }

            public MemberProxy<PyExprAsName> GetExprAsNameSlot()
            {
                return CreateMemberProxy<PyExcept.Builder, PyExprAsName>(this, (builder) => ref builder.exprAsName);
            }

            public PyBlock Body
            {
                get { return this.body.Value; }
                // Body is mandatory, so null is rejected here rather than at Build.
                set { this.body.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(this.Body)} value can't be null."), this); }
            }
            
            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyBlock where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<PyBlock, TNode, TBuilder>(factory, ref this.body);
            }

            /// <summary>
            /// Gets <c>Body</c> child node Builder for modification in a default way.
            /// </summary>
            /// <returns>The Builder instance that will be included in AST when <c>Build</c> is called. When called multiple times, returns same Builder, thus supporting lazy instance creation and nested modifications.</returns>
            /// <remarks>It must not be called if the set of child nodes has been initialized via previous LINQ construction.</remarks>
            /// <exception cref="System.InvalidOperationException">If <c>GetBodyBuilder</c> member's origin instance was null.</exception>
            public PyBlock.Builder GetBodyBuilder()
            {
                return this.GetBodyBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);
            }

            /// <summary>
            /// Sets <c>Body</c> child node to be defined by a Builder.
            /// </summary>
            /// <param name="builder">The Builder instance to use to build the referenced child node when <c>Build</c> is called.</param>
            /// <remarks>It must not be called if any other Builder was obtained via <c>GetBodyBuilder*</c> member.</remarks>
            /// <exception cref="System.ArgumentNullException"><paramref name="builder"/> is null.</exception>
            /// <exception cref="System.InvalidOperationException">If previous call to the same method returned different Builder instance than specified.</exception>
            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock
            {
                this.body.SetBuilder(builder, this);
            }

            public MemberProxy<PyBlock> GetBodySlot()
            {
                return CreateMemberProxy<PyExcept.Builder, PyBlock>(this, (builder) => ref builder.body);
            }
            /// <summary>
            /// Child builders are built first. Their result takes precedence over a directly set
            /// value, which is the fallback.
            /// </summary>
            protected override PyExcept BuildImpl()
            {
                // Passing a non-nullable Option means Copy always takes ExprAsName from this
                // builder and never falls back to the origin's value.
                if (this.Origin != null)
                    return this.Origin.Copy(new Option<PyExprAsName>(this.exprAsName.Builder?.Build() ?? this.exprAsName.Value), this.body.Builder?.Build() ?? this.body.Value, this.CopyTrackerToken);
                else
                {
                    try
                    {
                        return PyEmit.Instance.Except(this.exprAsName.Builder?.Build() ?? this.exprAsName.Value, this.body.Builder?.Build() ?? this.body.Value, this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // A missing mandatory member, such as Body, is reported as this builder's
                        // missing-member error.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Type of <c>Except</c> member of <c>PyExcept</c> type.
        /// </summary>
        public readonly PyKeyword Except;

        /// <summary>
        /// Type of <c>ExprAsName</c> member of <c>PyExcept</c> type.
        /// </summary>
        public readonly Option<PyExprAsName> ExprAsName;

        /// <summary>
        /// Type of <c>Colon</c> member of <c>PyExcept</c> type.
        /// </summary>
        public readonly PyPunctuator Colon;

        /// <summary>
        /// Type of <c>Body</c> member of <c>PyExcept</c> type.
        /// </summary>
        public readonly PyBlock Body;

        /// <summary>
        /// Must be set to the name of the compound class. Used internally for debug navigation commands - do not remove or modify.
        /// </summary>
        public const string NodeName = "Except";

        private static NodeFactory factory;
        
        /// <summary>
        /// Serializer Key for this node type. Keep it stable and distinct among node types.
        /// </summary>
        const long uniqueKey = 636625024530089110L;

        /// <summary>
        /// ExprAsName is not validated because it is optional. Except, Colon and Body must be
        /// non-null and are checked in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyExcept(PyKeyword except, Option<PyExprAsName> exprAsName, PyPunctuator colon, PyBlock body)
            : this(MemberValidation(except, colon, body) ? except : null, exprAsName, colon, body, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyKeyword except, PyPunctuator colon, PyBlock body)
        {
            var missingOne = except == null ? nameof(Except) : colon == null ? nameof(Colon) : body == null ? nameof(Body) : null;
            if (missingOne != null)
                throw new ArgumentNullException(missingOne, $"{nameof(PyExcept)} must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused int selects the overload without validation. Deserialization uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyExcept(PyKeyword except, Option<PyExprAsName> exprAsName, PyPunctuator colon, PyBlock body, int __filler)
            : base(0)
        {
            this.Except = except;
            this.ExprAsName = exprAsName;
            this.Colon = colon;
            this.Body = body;
        }

        [ExcludeFromCodeCoverage]
        internal PyExcept(PyKeyword except, Option<PyExprAsName> exprAsName, PyPunctuator colon, PyBlock body, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(except, colon, body) ? except : null, exprAsName, colon, body)
        {
        }

        /// <summary>
        /// Non-error node with location information. The public overload has already validated the
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyExcept(ref LocationInfo locationInfo, PyKeyword except, Option<PyExprAsName> exprAsName, PyPunctuator colon, PyBlock body)
            : base(ref locationInfo, false)
        {
            this.Except = except;
            this.ExprAsName = exprAsName;
            this.Colon = colon;
            this.Body = body;
        }

        [ExcludeFromCodeCoverage]
        protected PyExcept(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal PyExcept(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node: location information only, with all members unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyExcept(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExcept(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.Except; }
        }

        /// <summary>
        /// Four slots: Except, the optional ExprAsName, Colon, Body. The Option fills slot 1
        /// itself, which covers the case where it has no value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Except);
            else if (index == 1)
                return this.ExprAsName.Fill(ref slot);
            else if (index == 2)
                return slot.Fill(this.Colon);
            else if (index == 3)
                return slot.Fill(this.Body);
            else
                throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of indices GetSlot accepts.
            get { return 4; }
        }
                
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyExcept, PyExcept.Builder> Factory
        {
            // The shared factory is created lazily on first use.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyExcept, PyExcept.Builder>
        {
            protected override PyExcept CreateErrorNode(ref LocationInfo location)
            {
                return new PyExcept(ref location);
            }
            
            protected override PyExcept CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyExcept(text);
            }
            
            public override PyExcept.Builder CreateBuilder(PyExcept node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Internal class, do not use directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyExcept>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            
            /// <summary>
            /// The Option writes itself in position 2. CreateObject must read it with Option.Read
            /// at the same position.
            /// </summary>
            protected override void WriteChildren(PyExcept node, SerializerContext ctx)
            {
                ctx.Write(node.Except);
                node.ExprAsName.Serialize(ctx);
                ctx.Write(node.Colon);
                ctx.Write(node.Body);
            }
            
            protected override PyExcept CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, matching the write order: keyword,
                // optional part, colon, body. Validation is skipped here.
                var result = new PyExcept((PyKeyword)ctx.Read(), Zenletia.Common.AST.Option<PyExprAsName>.Read(ctx), (PyPunctuator)ctx.Read(), (PyBlock)ctx.Read(), 0);
                return result;
            }
        }

        /// <summary>
        /// Constructs a semantically equivalent copy of this node, overriding the property values with any specified to this method, and dropping the origin information.
        /// </summary>
        /// <param name="trackerTokenSource">If not null and the <see cref="Zenletia.Common.AST.CopyTracker">CopyTracker</see> instance 
        /// it points to is activated, the new node will be tracked so it can be reported if it is never attached in the AST.</param>
        /// <returns>Same kind of node, ready for insertion into another part of the AST.</returns>
        /// <remarks>This method is useful if you intend to move a node from one part of the AST to another, because
        /// construction via Builder doesn't update origin information.</remarks>
        [ExcludeFromCodeCoverage]
        public PyExcept Copy(Option<PyExprAsName>? exprAsName = null, PyBlock body = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null exprAsName (no Option) keeps the current value. An Option without a value
            // removes the clause's expression and name. A null body keeps the current Body. Except
            // and Colon are always reused.
            var result = PyEmit.Instance.CreateExcept(this.Except, exprAsName.HasValue ? exprAsName.Value : this.ExprAsName, this.Colon, body ?? this.Body);

            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Internal method, do not use directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, including the optional one, passes through the replacer context into a
            // new node.
            return PyEmit.Instance.CreateExcept(ctx.Apply(this.Except), ctx.Apply<PyExprAsName>(this.ExprAsName), ctx.Apply(this.Colon), ctx.Apply(this.Body));
        }
    }
}
