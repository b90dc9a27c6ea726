namespace Miberia.Transact.Sql.Ast
{
    using System.ComponentModel.Composition;
    using Zenletia.Common;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;

/*
[00]   <InsertBodyStatement> ::= <Insert_Into_Body_Clause> <Top_Clause>? <Output_Clause>?
*/

    public class TSqlInsertBodyStatement : SqlInsertStatementBody
    {
        #region Constructors

        /// <summary>
        /// Top and OutputClause are optional and wrapped in Option. IntoBody is required and is
        /// checked for null on the validated path.
        /// </summary>
        public readonly Option<TSqlTopClause> Top;
        public readonly Option<SqlOutputClause> OutputClause;
        /// <summary>
        /// Slot and serialization order is Top, OutputClause, IntoBody. This differs from the
        /// grammar order, where the into-body comes first.
        /// </summary>
        public readonly SqlInsertIntoBody IntoBody;

        public const string NodeName = "InsertBodyStatement";

        static NodeFactory factory;

        /// <summary>
        /// Copying TSqlLanguageServices.InitToken here makes the first use of this type trigger
        /// TSqlLanguageServices' static initialization.
        /// </summary>
        static TSqlInsertBodyStatement()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>
        /// The node factory for TSqlInsertBodyStatement type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlInsertBodyStatement, Builder> Factory { get { return factory ?? (factory =  new NodeFactory()); } }
        
        /// <summary>
        /// Creates a new instance of TSqlInsertBodyStatement type.
        /// </summary>
        /// <param name="top">The value for <see cref="Top"/> member.</param>
        /// <param name="outputClause">The value for <see cref="OutputClause"/> member.</param>
        /// <param name="intoBody">The value for <see cref="IntoBody"/> member.</param>
        [SuppressMessage("Microsoft.CodeAnalysis.CSharp.CodeStyle", "IDE0060:RemoveUnusedParameter", Justification = "Used to discard one of the constructors.")]
        [ExcludeFromCodeCoverage]
        internal TSqlInsertBodyStatement(Option<TSqlTopClause> top, Option<SqlOutputClause> outputClause, SqlInsertIntoBody intoBody)
            : this(top, outputClause, MemberValidation(intoBody) ? intoBody : default, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlInsertIntoBody intoBody)
        {
            // The single required member is the only one that can make this throw.
            string name = intoBody is null ? nameof(IntoBody) : default;

            if (name != default)
                throw new System.ArgumentNullException(name, "TSqlInsertBodyStatement must not contain null members.");

            return true;
        }
            
        /// <summary>
        /// Creates a new instance of TSqlInsertBodyStatement type.
        /// </summary>
        /// <param name="top">The value for <see cref="Top"/> member.</param>
        /// <param name="outputClause">The value for <see cref="OutputClause"/> member.</param>
        /// <param name="intoBody">The value for <see cref="IntoBody"/> member.</param>
        [ExcludeFromCodeCoverage]
        protected TSqlInsertBodyStatement(
            Option<TSqlTopClause> top, Option<SqlOutputClause> outputClause, SqlInsertIntoBody intoBody,
            [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters",MessageId = "__filler",Justification = "Used to discard one of the constructors.")] int __filler) : base(0)
        {
            // Reading InitToken makes sure the static constructor has run before the node exists.
            // Every constructor repeats this read, including the error and serialization
            // constructors.
            _ = InitToken;
            this.Top = top;
            this.OutputClause = outputClause;
            this.IntoBody = intoBody;
        }

        /// <summary>
        /// Creates a new instance of TSqlInsertBodyStatement type.
        /// </summary>
        /// <param name="locationInfo">Information about text location in source code.</param>
        /// <param name="top">The value for <see cref="Top"/> member.</param>
        /// <param name="outputClause">The value for <see cref="OutputClause"/> member.</param>
        /// <param name="intoBody">The value for <see cref="IntoBody"/> member.</param>
        [ExcludeFromCodeCoverage]
        protected TSqlInsertBodyStatement(ref LocationInfo locationInfo, Option<TSqlTopClause> top, Option<SqlOutputClause> outputClause, SqlInsertIntoBody intoBody)
            : base(ref locationInfo, false)
        {
            // Same static-initialization read as the other constructors; no member validation
            // happens here.
            _ = InitToken;
            this.Top = top;
            this.OutputClause = outputClause;
            this.IntoBody = intoBody;
        }

        /// <summary>
        /// Creates a new instance of TSqlInsertBodyStatement type.
        /// </summary>
        /// <param name="locationInfo">Information about text location in source code.</param>
        /// <param name="isError">If true creates an error node.</param>
        [ExcludeFromCodeCoverage]
        protected TSqlInsertBodyStatement(
            ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            // Error nodes also touch InitToken so language services are ready for them.
            _ = InitToken;
        }

        /// <summary>
        /// Serialization constructor
        /// </summary>
        /// <param name="text">Raw text</param>
        [ExcludeFromCodeCoverage]
        protected internal TSqlInsertBodyStatement(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Creates an error node instance.
        /// (Intended for internal use only)
        /// </summary>
        /// <param name="locationInfo">Information about text location in source code.</param>
        [ExcludeFromCodeCoverage]
        protected internal TSqlInsertBodyStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
		/// <summary>
        /// Creates an error node instance.
        /// (Intended for internal use only)
        /// </summary>
        /// <param name="node">An existing syntax node for propagate error.</param>
        [ExcludeFromCodeCoverage]
        protected TSqlInsertBodyStatement(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #region Public members

        /// <summary>
        /// Get unique type identifier value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType {  get { return TSqlConstants.InsertBodyStatement; } }

        /// <summary>
        /// Returns a subtree by his index.
        /// </summary>
        /// <param name="index">Index of the subtree.</param>
        /// <param name="slot">Reference to logical slot that must be updated with subnode info.</param>
        /// <returns>Index of next slot available.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Top, 1 is OutputClause and 2 is IntoBody. The optional members fill their
            // slot through Option.Fill, so an absent value is handled there.
            switch (index)
            {
                case 0: // Top
                    return this.Top.Fill(ref slot);
                case 1: // OutputClause
                    return this.OutputClause.Fill(ref slot);
                case 2: // IntoBody
                    return slot.Fill(this.IntoBody);
                // Indexes outside 0..2, which SlotCount reports as 3, throw.
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }


        /// <summary>
        /// Get the number of equivalent subtrees used to store child info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {  get { return 3; } }
        
        #endregion

        #region Nested types
        
        /// <summary>
        /// Node factory for TSqlInsertBodyStatement type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlInsertBodyStatement, Builder>
        {
            protected override TSqlInsertBodyStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlInsertBodyStatement(ref location);
            }

            protected override TSqlInsertBodyStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlInsertBodyStatement(text);
            }


            public override Builder CreateBuilder(TSqlInsertBodyStatement node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer instance used by SerializerServices.Default for TSqlInsertBodyStatement objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlInsertBodyStatement>
        {
            /// <summary>
            /// Get the unique identification for this serializer.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override long Key {  get { return uniqueKey; } }

            /// <summary>
            /// Writes the node's children to serializer counter-part.
            /// </summary>
            /// <param name="node">The node to be serialized.</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> where the node will be written.</param>
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TSqlInsertBodyStatement node, SerializerContext ctx)
			{
                // The optional members serialize through Option.Serialize. The order Top,
                // OutputClause, IntoBody must match the Read order in CreateObject.
                node.Top.Serialize(ctx);
                node.OutputClause.Serialize(ctx);
                ctx.Write(node.IntoBody);
            }

            /// <summary>
            /// Creates a new instance of TSqlInsertBodyStatement with the values.
            /// </summary>
            /// <param name="ctx">The <see cref="SerializerContext"/> from where the node will be read.</param>
            /// <returns>The deserialized node.</returns>
            [ExcludeFromCodeCoverage]
            protected override TSqlInsertBodyStatement CreateObject(SerializerContext ctx)
			{
                const int __filler = 0;                
                // Reads happen left to right in the same order as WriteChildren. The filler
                // selects the constructor that skips MemberValidation.
                return new TSqlInsertBodyStatement(Option<TSqlTopClause>.Read(ctx), Option<SqlOutputClause>.Read(ctx), (SqlInsertIntoBody)ctx.Read(), __filler);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Distinguished builder type for TSqlInsertBodyStatement instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlInsertBodyStatement>
        {
            public Builder(TSqlInsertBodyStatement origin = default)
                : base(origin)
            {
                // Only members the origin actually has are copied, so an absent Top or
                // OutputClause leaves that builder member unset.
                if (origin is object)
                {
                    if (origin.Top.HasValue)
                        this.top.Value = origin.Top.Value;
                    if (origin.OutputClause.HasValue)
                        this.outputClause.Value = origin.OutputClause.Value;
                    // IntoBody is always present on a valid origin, so it is copied
                    // unconditionally.
                    this.intoBody.Value = origin.IntoBody;
                }
            }

            /// <summary>
            /// The unique type identifier for TSqlInsertBodyStatement nodes.
            /// </summary>
            public override int TypeId
            {
                [ExcludeFromCodeCoverage]
                get { return TSqlConstants.InsertBodyStatement; }
            }

            #region Top Members

            /// <summary>
            /// Gets or sets the Top.
            /// </summary>
            /// <value>A <see cref="TSqlTopClause"/> value.</value>
            public TSqlTopClause Top
            {
                // Returns the stored value. It does not build from a builder set with
                // SetTopBuilder.
                [ExcludeFromCodeCoverage]
                get { return top.Value; }
                [ExcludeFromCodeCoverage]
                set { top.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the <typeparamref name="TBuilder"/> object associated to Top member.
            /// </summary>
            /// <typeparam name="TBuilder">The expected type of the builder.</typeparam>
            /// <returns>An object that can build instances of the type <typeparamref name="TBuilder"/>.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetTopBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlTopClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The builder is tied to the top member slot, so later edits through it feed
                // BuildImpl.
                return (this as IBaseBuilder).GetBuilder(factory, ref top);
            }

            /// <summary>
            /// Sets the builder associated to Top member, this object will be used to create temporal instance for validation.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetTopBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlTopClause
            {
                top.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the TopSlot.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<TSqlTopClause> GetTopSlot() => CreateMemberProxy<Builder, TSqlTopClause>(this, target => ref target.top);
            #endregion

            #region OutputClause Members

            /// <summary>
            /// Gets or sets the OutputClause.
            /// </summary>
            /// <value>A <see cref="SqlOutputClause"/> value.</value>
            public SqlOutputClause OutputClause
            {
                [ExcludeFromCodeCoverage]
                get { return outputClause.Value; }
                [ExcludeFromCodeCoverage]
                set { outputClause.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the <typeparamref name="TBuilder"/> object associated to OutputClause member.
            /// </summary>
            /// <typeparam name="TBuilder">The expected type of the builder.</typeparam>
            /// <returns>An object that can build instances of the type <typeparamref name="TBuilder"/>.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetOutputClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlOutputClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder(factory, ref outputClause);
            }

            /// <summary>
            /// Shortcut that uses SqlOutputClause.Factory for the common non-derived output clause.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public SqlOutputClause.Builder GetOutputClauseBuilder()
            {
                return this.GetOutputClauseBuilder<SqlOutputClause, SqlOutputClause.Builder>(SqlOutputClause.Factory);
            }

            /// <summary>
            /// Sets the builder associated to OutputClause member, this object will be used to create temporal instance for validation.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetOutputClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOutputClause
            {
                outputClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the OutputClauseSlot.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlOutputClause> GetOutputClauseSlot() => CreateMemberProxy<Builder, SqlOutputClause>(this, target => ref target.outputClause);
            #endregion

            #region IntoBody Members

            /// <summary>
            /// Gets or sets the IntoBody.
            /// </summary>
            /// <value>A <see cref="SqlInsertIntoBody"/> value.</value>
            /// <exception cref="System.ArgumentNullException">When the value is null.</exception>
            public SqlInsertIntoBody IntoBody
            {
                [ExcludeFromCodeCoverage]
                get { return intoBody.Value; }
                [ExcludeFromCodeCoverage]
                set { intoBody.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "IntoBody value can't be null."), this); }
            }

            /// <summary>
            /// Gets the <typeparamref name="TBuilder"/> object associated to IntoBody member.
            /// </summary>
            /// <typeparam name="TBuilder">The expected type of the builder.</typeparam>
            /// <returns>An object that can build instances of the type <typeparamref name="TBuilder"/>.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetIntoBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlInsertIntoBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return (this as IBaseBuilder).GetBuilder(factory, ref intoBody);
            }

            /// <summary>
            /// Sets the builder associated to IntoBody member, this object will be used to create temporal instance for validation.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetIntoBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertIntoBody
            {
                intoBody.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the IntoBodySlot.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlInsertIntoBody> GetIntoBodySlot() => CreateMemberProxy<Builder, SqlInsertIntoBody>(this, target => ref target.intoBody);
            #endregion

            /// <summary>
			/// Builds a node with the information provided to this builder.
			/// </summary>
			/// <returns>A <see cref="TSqlInsertBodyStatement"/> instance.</returns>
            protected override TSqlInsertBodyStatement BuildImpl()
            {
                // With an origin, a builder attached to an optional member takes priority over its
                // stored value. Option.New is always passed to Copy, so Top and OutputClause come
                // from this builder, not from the origin.
                if (Origin != null)
                {
                    return Origin.Copy(
                        top: Option.New(((IBuilder<TSqlTopClause>)top.Builder)?.Build() ?? top.Value),
                        outputClause: Option.New(((IBuilder<SqlOutputClause>)outputClause.Builder)?.Build() ?? outputClause.Value),
                        intoBody: intoBody.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the same builder-before-value rule applies. A missing
                    // IntoBody surfaces as ArgumentNullException and is rethrown as a
                    // missing-member error.
                    return TSqlEmit.Instance.InsertBodyStatement(
                        intoBody: intoBody.GetValue(),
                        top: ((IBuilder<TSqlTopClause>)top.Builder)?.Build() ?? top.Value,
                        outputClause: ((IBuilder<SqlOutputClause>)outputClause.Builder)?.Build() ?? outputClause.Value);
                }
                catch(System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            /// <summary>
            /// These Member fields hold either a value or a builder. BuildImpl resolves them in
            /// that priority.
            /// </summary>
            Member<TSqlTopClause> top;
            Member<SqlOutputClause> outputClause;
            Member<SqlInsertIntoBody> intoBody;
        }

        #endregion

        #region Copy/Replace members

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <param name="top">Optional replacement for <see cref="TSqlInsertBodyStatement.Top"/> member.</param>
        /// <param name="outputClause">Optional replacement for <see cref="TSqlInsertBodyStatement.OutputClause"/> member.</param>
        /// <param name="intoBody">Optional replacement for <see cref="TSqlInsertBodyStatement.IntoBody"/> member.</param>
        /// <returns>A new instance of <see cref="TSqlInsertBodyStatement"/> with the copied values.</returns>
        [ExcludeFromCodeCoverage]
        public TSqlInsertBodyStatement Copy(
            Option<TSqlTopClause>? top = default, 
            Option<SqlOutputClause>? outputClause = default, 
            SqlInsertIntoBody intoBody = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null Option? keeps this node's member. A supplied Option replaces it even when
            // that Option holds no value. IntoBody null keeps the current body, so Copy can never
            // clear it.
            var copy = TSqlEmit.Instance.CreateInsertBodyStatement(
                top.HasValue ? top.Value : this.Top, 
                outputClause.HasValue ? outputClause.Value : this.OutputClause, 
                (intoBody is null) ? this.IntoBody : intoBody);

            // Links the copy to this node through the tracker token source, if one is given.
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, optional ones included, is rewritten through the context in slot order.
            return TSqlEmit.Instance.CreateInsertBodyStatement(
                ctx.Apply(this.Top), 
                ctx.Apply(this.OutputClause), 
                ctx.Apply(this.IntoBody));
        }

        #endregion

        /// <summary>
        /// Assigned once in the static constructor and read only to force that initialization.
        /// </summary>
        private static readonly Nil InitToken;
        const long uniqueKey = 639276723842345579;

        /// <summary>
        /// Ties this node to the T-SQL language services instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;
    }
}
