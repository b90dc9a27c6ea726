/*
 * A syntax-tree node for a MERGE statement that adds an optional output clause to the base
 * merge-statement node. Public construction goes through validating internal constructors, which
 * check the required members and then chain to protected constructors that call the base and store
 * the output clause. GetSlot and SlotCount expose ten children in source order, and the Serializer
 * writes them in that same order and reads them back. Copy and Replace rebuild the node through
 * RSEmit. The nested Builder holds editable member state, seeded from an existing node, and builds
 * either by copying that origin or by emitting a new node.
 */
namespace Miberia.RS.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Diagnostics.CodeAnalysis;
    
    public class RSMergeStatement : SqlMergeStatement
    {
        /// <summary>
        /// Optional output clause, held in slot 9 and written last by the Serializer; it is left
        /// unset by the error-node constructors.
        /// </summary>
        public readonly Option<SqlOutputClause> OutputClause;
        
        public const string NodeName = "MergeStatement";
        
        /// <summary>
        /// Copied from RSLanguageServices in the static constructor. Each instance constructor
        /// reads it, so RSLanguageServices has been initialized before any node of this type
        /// exists.
        /// </summary>
        private static readonly Nil InitToken;
        static RSMergeStatement()
        {
            InitToken = RSLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Validation runs inside the chaining argument because no statement can run before
        /// this(...). The ternary always yields merge, since MemberValidation either returns true
        /// or throws. The trailing 0 selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal RSMergeStatement(SqlKeyword merge, Option<SqlKeyword> into, SqlMergeTarget target, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation, Option<SqlOutputClause> outputClause) : 
                this(MemberValidation(merge, target, @using, mergeUsing, on, searchCondition, mergeOperation) ? merge : default(SqlKeyword), into, target, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation, outputClause, 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlKeyword merge, SqlMergeTarget target, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation)
        {
            // Reports only the first null in the fixed order Merge, Target, Using, MergeUsing, On,
            // SearchCondition, MergeOperation. For example, if both target and on are null, param
            // becomes "Target". The Option members into, asCorrelationName and outputClause are
            // not checked.
            string param = (merge == null ? "Merge" : (target == null ? "Target" : (@using == null ? "Using" : (mergeUsing == null ? "MergeUsing" : (on == null ? "On" : (searchCondition == null ? "SearchCondition" : (mergeOperation == null ? "MergeOperation" : null)))))));
            if ((param != null))
            {
                throw new ArgumentNullException(param, "RSMergeStatement must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Does no null checks. It is reached from the validating constructor and from
        /// Serializer.CreateObject. __filler only gives it a signature distinct from the internal
        /// constructor that has the same leading parameters.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected RSMergeStatement(SqlKeyword merge, Option<SqlKeyword> into, SqlMergeTarget target, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation, Option<SqlOutputClause> outputClause, int __filler) : 
                base(merge, into, target, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation, 0)
        {
_ = InitToken;
            this.OutputClause = outputClause;
        }
        
        /// <summary>
        /// Location-aware counterpart of the validating constructor. locationInfo moves to the
        /// first position so the protected overload it chains to has a distinct signature.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal RSMergeStatement(SqlKeyword merge, Option<SqlKeyword> into, SqlMergeTarget target, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation, Option<SqlOutputClause> outputClause, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(merge, target, @using, mergeUsing, on, searchCondition, mergeOperation) ? merge : default(SqlKeyword), into, target, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation, outputClause)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected RSMergeStatement(ref LocationInfo locationInfo, SqlKeyword merge, Option<SqlKeyword> into, SqlMergeTarget target, Option<SqlAsCorrelationName> asCorrelationName, SqlKeyword @using, SqlMergeUsing mergeUsing, SqlKeyword on, SqlExpr searchCondition, Sequence<ISqlMergeMatchOperation> mergeOperation, Option<SqlOutputClause> outputClause) : 
                base(ref locationInfo, merge, into, target, asCorrelationName, @using, mergeUsing, on, searchCondition, mergeOperation)
        {
_ = InitToken;
            this.OutputClause = outputClause;
        }
        
        /// <summary>
        /// Error-node constructor. Only the base state and isError are set, and OutputClause keeps
        /// its default.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected RSMergeStatement(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
_ = InitToken;
        }
        
        /// <summary>
        /// Error node built from raw text atoms. NodeFactory uses it for CreateErrorNode(text).
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal RSMergeStatement(Sequence<PlainAtom> text) : 
                base(text)
        {
_ = InitToken;
        }
        
        /// <summary>
        /// Location-only error node: it always passes true as isError. NodeFactory uses it for
        /// CreateErrorNode(location).
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal RSMergeStatement(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
_ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected RSMergeStatement(PlainAtom node) : 
                base(node)
        {
_ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                // Same type id that Builder.TypeId returns.
                return RSConstants.MergeStatement;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Fixed child order: 0 Merge, 1 Into, 2 Target, 3 AsCorrelationName, 4 Using, 5
            // MergeUsing, 6 On, 7 SearchCondition, 8 MergeOperation, 9 OutputClause. Option and
            // Sequence members fill the slot through their own Fill.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Merge);
                case 1:
                    return (this.Into).Fill(ref slot);
                case 2:
                    return slot.Fill(this.Target);
                case 3:
                    return (this.AsCorrelationName).Fill(ref slot);
                case 4:
                    return slot.Fill(this.Using);
                case 5:
                    return slot.Fill(this.MergeUsing);
                case 6:
                    return slot.Fill(this.On);
                case 7:
                    return slot.Fill(this.SearchCondition);
                case 8:
                    return (this.MergeOperation).Fill(ref slot);
                case 9:
                    return (this.OutputClause).Fill(ref slot);
            }
            // Reached for any index outside 0 to 9, including negative ones.
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases in GetSlot. A larger count would send
                // valid-looking indices to the exception.
                return 10;
            }
        }

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<RSMergeStatement, Builder>
        {
            protected override RSMergeStatement CreateErrorNode(ref LocationInfo location)
            {
                return new RSMergeStatement(ref location);
            }
            
            protected override RSMergeStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSMergeStatement(text);
            }

            public override Builder CreateBuilder(RSMergeStatement node)
            {
                return new Builder(node);
            }
        }
        
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage()]
        public static Factory<RSMergeStatement, Builder> Factory
        {
            get
            {
                // Created on the first read of Factory and reused afterwards.
                return (factory ?? (factory = new NodeFactory()));
            }
        }

        [ExcludeFromCodeCoverage()]
        public RSMergeStatement Copy(bool? into = default(bool?), SqlMergeTarget target = default(SqlMergeTarget), Option<SqlAsCorrelationName>? asCorrelationName = default(Option<SqlAsCorrelationName>?), SqlMergeUsing mergeUsing = default(SqlMergeUsing), SqlExpr searchCondition = default(SqlExpr), Sequence<ISqlMergeMatchOperation> mergeOperation = default(Sequence<ISqlMergeMatchOperation>), Option<SqlOutputClause>? outputClause = default(Option<SqlOutputClause>?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // Arguments that are null keep this node's values. into is three-way: null keeps Into,
            // true sets the INTO keyword and false drops it. The nullable Option arguments tell
            // "not given" apart from "given empty", so passing Option.Empty for outputClause
            // removes it. Merge, Using and On are always taken from this node. For example,
            // Copy(into: false) yields the same statement without INTO.
            RSMergeStatement newNode = (RSEmit.Instance.CreateMergeStatement(this.Merge, (into != default(bool?) ? (into.Value ? ((Option<SqlKeyword>)((SqlKeyword)(AnsiSql.AST.Keyword.Into))) : ((Option<SqlKeyword>)(Option.Empty))) : this.Into), (target ?? this.Target), (asCorrelationName.HasValue ? asCorrelationName.Value : this.AsCorrelationName), this.Using, (mergeUsing ?? this.MergeUsing), this.On, (searchCondition ?? this.SearchCondition), (mergeOperation ?? this.MergeOperation), (outputClause.HasValue ? outputClause.Value : this.OutputClause)));
            // Links the new node to this one through the optional token source.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to every child, including the three required keywords,
            // then rebuilds through RSEmit.
            return RSEmit.Instance.CreateMergeStatement(ctx.Apply<SqlKeyword>(this.Merge), ctx.Apply<SqlKeyword>(this.Into), ctx.Apply<SqlMergeTarget>(this.Target), ctx.Apply<SqlAsCorrelationName>(this.AsCorrelationName), ctx.Apply<SqlKeyword>(this.Using), ctx.Apply<SqlMergeUsing>(this.MergeUsing), ctx.Apply<SqlKeyword>(this.On), ctx.Apply<SqlExpr>(this.SearchCondition), ctx.Apply<ISqlMergeMatchOperation>(this.MergeOperation), ctx.Apply<SqlOutputClause>(this.OutputClause));
        }

        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services
        {
            get
            {
                return RSLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate. Key ties serialized data to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSMergeStatement>
        {
            
            public override long Key
            {
                get
                {
                    return RSMergeStatement.uniqueKey;
                }
            }

            protected override void WriteChildren(RSMergeStatement node, SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject. Option and Sequence
                // members serialize themselves.
                ctx.Write(node.Merge);
                (node.Into).Serialize(ctx);
                ctx.Write(node.Target);
                (node.AsCorrelationName).Serialize(ctx);
                ctx.Write(node.Using);
                ctx.Write(node.MergeUsing);
                ctx.Write(node.On);
                ctx.Write(node.SearchCondition);
                (node.MergeOperation).Serialize(ctx);
                (node.OutputClause).Serialize(ctx);
            }

            protected override RSMergeStatement CreateObject(SerializerContext ctx)
            {
                // Reads in the same order as WriteChildren. The trailing 0 selects the
                // non-validating constructor, so values read here are not null-checked.
                return new RSMergeStatement(((SqlKeyword)(ctx.Read())), Option<SqlKeyword>.Read(ctx), ((SqlMergeTarget)(ctx.Read())), Option<SqlAsCorrelationName>.Read(ctx), ((SqlKeyword)(ctx.Read())), ((SqlMergeUsing)(ctx.Read())), ((SqlKeyword)(ctx.Read())), ((SqlExpr)(ctx.Read())), Sequence<ISqlMergeMatchOperation>.Read(ctx), Option<SqlOutputClause>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Returned by Serializer.Key to identify this node type, so it must stay the same for
        /// existing serialized data to be read.
        /// </summary>
        private const long uniqueKey = 639276723832987906L;

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<RSMergeStatement>
        {
            /// <summary>
            /// null means "not set". When building from an origin, Copy then keeps the origin's
            /// Into.
            /// </summary>
            private bool? into;
            
            /// <summary>
            /// Holds either a direct value or a nested builder for the target.
            /// </summary>
            private BaseBuilder.Member<SqlMergeTarget> target;
            
            private BaseBuilder.Member<SqlAsCorrelationName> asCorrelationName;
            
            private BaseBuilder.Member<SqlMergeUsing> mergeUsing;
            
            private BaseBuilder.Member<SqlExpr> searchCondition;
            
            /// <summary>
            /// Plain sequence, used only when mergeOperationBuilder has not been created.
            /// </summary>
            private Sequence<ISqlMergeMatchOperation> mergeOperation;
            
            private SequenceBuilder<ISqlMergeMatchOperation> mergeOperationBuilder;
            
            private BaseBuilder.Member<SqlOutputClause> outputClause;
            public Builder(RSMergeStatement origin = default(RSMergeStatement)) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    // into is set only when the origin has INTO, otherwise it stays null. Because
                    // Copy treats null as "keep", an origin without INTO still builds without it.
                    if ((origin.Into).HasValue)
                    {
                        this.into = (origin.Into).HasValue;
                    }
                    this.target.Value = origin.Target;
                    if ((origin.AsCorrelationName).HasValue)
                    {
                        this.asCorrelationName.Value = (origin.AsCorrelationName).Value;
                    }
                    this.mergeUsing.Value = origin.MergeUsing;
                    this.searchCondition.Value = origin.SearchCondition;
                    this.mergeOperation = origin.MergeOperation;
                    if ((origin.OutputClause).HasValue)
                    {
                        this.outputClause.Value = (origin.OutputClause).Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return RSConstants.MergeStatement;
                }
            }
            
            public bool? Into
            {
                get
                {
                    return this.into;
                }
                set
                {
                    this.into = value;
                    // Marks the builder as changed; setting null resets into to "not set".
                    SetModified();
                }
            }
            
            public SqlMergeTarget Target
            {
                get
                {
                    return this.target.Value;
                }
                set
                {
                    // The required members Target, MergeUsing and SearchCondition reject null,
                    // unlike the optional AsCorrelationName and OutputClause.
                    this.target.SetValue((value ?? throw new System.ArgumentNullException("value", "Target value can't be null.")), this);
                }
            }
            
            public TBuilder GetTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlMergeTarget
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlMergeTarget, TNode, TBuilder>(factory, ref this.target);
            }
            
            public void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlMergeTarget
            {
                SetBuilder<SqlMergeTarget>(builder, ref this.target);
            }
            
            public MemberProxy<SqlMergeTarget> GetTargetSlot()
            {
                // The proxy reads and writes the target member through a ref to the builder's
                // field.
                return CreateMemberProxy<Builder, SqlMergeTarget>(this, builder => ref builder.target);
            }
            
            public SqlAsCorrelationName AsCorrelationName
            {
                get
                {
                    return this.asCorrelationName.Value;
                }
                set
                {
                    // Accepts null, so the optional correlation name can be cleared.
                    this.asCorrelationName.SetValue(value, this);
                }
            }
            
            public TBuilder GetAsCorrelationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlAsCorrelationName
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlAsCorrelationName, TNode, TBuilder>(factory, ref this.asCorrelationName);
            }
            
            public void SetAsCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlAsCorrelationName
            {
                SetBuilder<SqlAsCorrelationName>(builder, ref this.asCorrelationName);
            }
            
            public MemberProxy<SqlAsCorrelationName> GetAsCorrelationNameSlot()
            {
                return CreateMemberProxy<Builder, SqlAsCorrelationName>(this, builder => ref builder.asCorrelationName);
            }
            
            public SqlMergeUsing MergeUsing
            {
                get
                {
                    return this.mergeUsing.Value;
                }
                set
                {
                    this.mergeUsing.SetValue((value ?? throw new System.ArgumentNullException("value", "MergeUsing value can't be null.")), this);
                }
            }
            
            public TBuilder GetMergeUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlMergeUsing
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlMergeUsing, TNode, TBuilder>(factory, ref this.mergeUsing);
            }
            
            public void SetMergeUsingBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlMergeUsing
            {
                SetBuilder<SqlMergeUsing>(builder, ref this.mergeUsing);
            }
            
            public MemberProxy<SqlMergeUsing> GetMergeUsingSlot()
            {
                return CreateMemberProxy<Builder, SqlMergeUsing>(this, builder => ref builder.mergeUsing);
            }
            
            public SqlExpr SearchCondition
            {
                get
                {
                    return this.searchCondition.Value;
                }
                set
                {
                    this.searchCondition.SetValue((value ?? throw new System.ArgumentNullException("value", "SearchCondition value can't be null.")), this);
                }
            }
            
            public TBuilder GetSearchConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlExpr
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.searchCondition);
            }
            
            public void SetSearchConditionBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlExpr
            {
                SetBuilder<SqlExpr>(builder, ref this.searchCondition);
            }
            
            public MemberProxy<SqlExpr> GetSearchConditionSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.searchCondition);
            }
            
            public SequenceBuilder<ISqlMergeMatchOperation> MergeOperationBuilder
            {
                get
                {
                    // Created on first access from the current mergeOperation. Once it exists,
                    // BuildImpl uses its result in place of mergeOperation.
                    return (this.mergeOperationBuilder ?? (this.mergeOperationBuilder = CreateSequenceBuilder<ISqlMergeMatchOperation>(this.mergeOperation)));
                }
            }
            
            public Sequence<ISqlMergeMatchOperation> MergeOperation
            {
                get
                {
                    return this.mergeOperation;
                }
                set
                {
                    this.mergeOperation = value;
                    SetModified();
                    // Drops the sequence builder so BuildImpl uses the newly assigned sequence
                    // rather than edits made to the old one.
                    this.mergeOperationBuilder = null;
                }
            }
            
            public SqlOutputClause OutputClause
            {
                get
                {
                    return this.outputClause.Value;
                }
                set
                {
                    this.outputClause.SetValue(value, this);
                }
            }
            
            public TBuilder GetOutputClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlOutputClause
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlOutputClause, TNode, TBuilder>(factory, ref this.outputClause);
            }
            
            public SqlOutputClause.Builder GetOutputClauseBuilder()
            {
                // Shortcut that uses SqlOutputClause.Factory for a plain output-clause builder.
                return GetOutputClauseBuilder<SqlOutputClause, SqlOutputClause.Builder>(SqlOutputClause.Factory);
            }
            
            public void SetOutputClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlOutputClause
            {
                SetBuilder<SqlOutputClause>(builder, ref this.outputClause);
            }
            
            public MemberProxy<SqlOutputClause> GetOutputClauseSlot()
            {
                return CreateMemberProxy<Builder, SqlOutputClause>(this, builder => ref builder.outputClause);
            }

            protected override RSMergeStatement BuildImpl()
            {
                if ((Origin != null))
                {
                    // A nested builder's result is preferred over a stored value. Wrapping in
                    // Option.New makes the builder's correlation name and output clause count as
                    // given, so they replace the origin's values rather than keep them. into,
                    // target, mergeUsing and searchCondition are passed as held, and Copy keeps
                    // the origin's value for any that are null.
                    return Origin.Copy(into, target.GetValue(), Option.New(asCorrelationName.Builder?.Build() ?? asCorrelationName.Value), mergeUsing.GetValue(), searchCondition.GetValue(), mergeOperationBuilder?.Build() ?? mergeOperation, Option.New(outputClause.Builder?.Build() ?? outputClause.Value), CopyTrackerToken);
                }
                try
                {
                    // With no origin there is nothing to copy from, so a new statement is emitted
                    // from the builder state and the builder's Comments.
                    return RSEmit.Instance.MergeStatement(target.GetValue(), mergeUsing.GetValue(), searchCondition.GetValue(), into, asCorrelationName.Builder?.Build() ?? asCorrelationName.Value, mergeOperationBuilder?.Build() ?? mergeOperation, outputClause.Builder?.Build() ?? outputClause.Value, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // A null required member surfaces as ArgumentNullException and is converted to
                    // the builder's missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
