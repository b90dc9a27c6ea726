/*
 * Defines the immutable syntax-tree node for the body of a T-SQL EXECUTE call. The node holds an
 * optional return-status variable, an optional assignment operator, the called module name, its
 * argument list, an optional WITH clause, and the execute options kept by the base class.
 * Construction, slot enumeration, copying, replacement and serialization all handle these six
 * children in the same order. New nodes come from a nested Builder, which either edits an existing
 * node through Copy or creates a fresh one through TSqlEmit. A nested serializer and a lazily
 * created factory plug the node into the shared AST infrastructure.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Text;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlExecuteBody : SqlExecuteBody
    {
        /// <summary>
        /// Empty when the statement does not store the procedure's return status in a variable.
        /// </summary>
        public readonly Option<SqlName> ReturnStatusName;
        /// <summary>
        /// Present only together with a return-status variable in normal trees; Copy and Builder
        /// treat it as a yes/no flag rather than as a specific operator.
        /// </summary>
        public readonly Option<SqlOperator> Assign;
        public readonly TSqlModuleName ModuleName;
        public readonly Sequence<TSqlExecuteArg> Parameters;
        public readonly Option<TSqlWithExecuteClause> WithClause;

        public const string NodeName = "ExecuteBody";
        /// <summary>
        /// Each constructor reads this field. That forces this type's static initializer to run,
        /// which in turn reads TSqlLanguageServices.InitToken before the node is used.
        /// </summary>
        static readonly Nil InitToken = TSqlLanguageServices.InitToken;

        public IEnumerable<IParameterExpression> GetParameterExpressions()
        {
            // The argument sequence is exposed directly as parameter expressions, with no
            // filtering or conversion of the items.
            return Parameters;
        }

        public ISqlName GetName() => ModuleName.Name;

        [ExcludeFromCodeCoverage] static bool MemberValidation(TSqlModuleName moduleName, Sequence<TSqlExecuteArg> parameters, Sequence<SqlExecuteBodyOption> executeOptions)
        {
            // Reports only the first null member, checked in the order module name, parameters,
            // options. For example, a non-null module with null parameters gives the parameter
            // name "Parameters" even if the options are also null.
            var message = moduleName is null ? "ModuleName" : parameters is null ? "Parameters" : executeOptions is null ? "ExecuteOptions" : null;
            if (message != null)
            {
                throw new ArgumentNullException(message, "TSqlExecuteBody must not contain null members.");
            }

            // Returns true or throws; it never returns false. Callers therefore use it inside a
            // conditional in a constructor initializer, so the check runs before the base
            // constructor.
            return true;
        }

        /// <summary>
        /// Validating entry point used by emitters. The conditional always forwards
        /// returnStatusName, because MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExecuteBody(Option<SqlName> returnStatusName, Option<SqlOperator> assign, TSqlModuleName moduleName, Sequence<TSqlExecuteArg> parameters, Option<TSqlWithExecuteClause> withClause, Sequence<SqlExecuteBodyOption> executeOptions) : this(MemberValidation(moduleName, parameters, executeOptions) ? returnStatusName : default, assign, moduleName, parameters, withClause, executeOptions, 0) { }

        /// <summary>
        /// Same validation as the previous constructor, but it also records source location
        /// information through the location-aware base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExecuteBody(Option<SqlName> returnStatusName, Option<SqlOperator> assign, TSqlModuleName moduleName, Sequence<TSqlExecuteArg> parameters, Option<TSqlWithExecuteClause> withClause, Sequence<SqlExecuteBodyOption> executeOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(moduleName, parameters, executeOptions) ? returnStatusName : default, assign, moduleName, parameters, withClause, executeOptions) { }

        /// <summary>
        /// Non-validating constructor. The unused int parameter only separates this overload from
        /// the validating one with the same member list, and the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExecuteBody(
            Option<SqlName> returnStatusName,
            Option<SqlOperator> assign,
            TSqlModuleName moduleName,
            Sequence<TSqlExecuteArg> parameters,
            Option<TSqlWithExecuteClause> withClause,
            Sequence<SqlExecuteBodyOption> executeOptions, int __filler) : base(executeOptions, 0)
        {
            _ = InitToken;
            this.ReturnStatusName = returnStatusName;
            this.Assign = assign;
            this.ModuleName = moduleName;
            this.Parameters = parameters;
            this.WithClause = withClause;
        }

        /// <summary>
        /// Non-validating constructor that also passes source location information to the base
        /// class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExecuteBody(
            ref LocationInfo locationInfo,
            Option<SqlName> returnStatusName,
            Option<SqlOperator> assign,
            TSqlModuleName moduleName,
            Sequence<TSqlExecuteArg> parameters,
            Option<TSqlWithExecuteClause> withClause,
            Sequence<SqlExecuteBodyOption> executeOptions) : base(ref locationInfo, executeOptions)
        {
            _ = InitToken;
            this.ReturnStatusName = returnStatusName;
            this.Assign = assign;
            this.ModuleName = moduleName;
            this.Parameters = parameters;
            this.WithClause = withClause;
        }

        /// <summary>
        /// Creates an error node carrying only a location. No members are assigned, so ModuleName
        /// and Parameters stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExecuteBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text atoms, used by the factory for text that could not be
        /// parsed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlExecuteBody(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only error node that always passes isError as true to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlExecuteBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlExecuteBody(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.ExecuteBody;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow the order of the serializer and of Replace. Index 2 is the only
            // mandatory child, so it is filled directly rather than through an Option.
            switch (index)
            {
                case 0:
                    return this.ReturnStatusName.Fill(ref slot);
                case 1:
                    return this.Assign.Fill(ref slot);
                case 2:
                    return slot.Fill(ModuleName);
                case 3:
                    return this.Parameters.Fill(ref slot);
                case 4:
                    return this.WithClause.Fill(ref slot);
                case 5:
                    return this.ExecuteOptions.Fill(ref slot);
                default:
                    // Any index outside 0 to 5 is rejected, in line with SlotCount.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlExecuteBody, TSqlExecuteBody.Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused for all later calls.
                if (factory == null)
                {
                    factory = new NodeFactory();
                }

                return factory;
            }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlExecuteBody, TSqlExecuteBody.Builder>
        {
            /// <summary>
            /// Error nodes come from the location-only or text-only constructors, so they never
            /// pass through MemberValidation.
            /// </summary>
            protected override TSqlExecuteBody CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlExecuteBody(ref location);
            }

            protected override TSqlExecuteBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlExecuteBody(text);
            }

            public override TSqlExecuteBody.Builder CreateBuilder(TSqlExecuteBody node)
            {
                return new TSqlExecuteBody.Builder(node);
            }
        }


        [ExcludeFromCodeCoverage]
        protected override SqlExecuteBody CopyExecuteBody(
            Sequence<SqlExecuteBodyOption> executeOptions, ICopyTrackerTokenSource trackerTokenSource)
        {
            // The base-class copy hook changes only the options. It passes null for every other
            // member, which means each one keeps its current value.
            return Copy(returnStatusName: null, assign: null, moduleName: null, parameters: null, withClause: null, executeOptions, trackerTokenSource);
        }

        /// <summary>
        /// In this method null means "keep the current value". The nullable Option wrappers let a
        /// caller tell keeping a value apart from clearing it: passing Option.Empty clears the
        /// value, while passing null keeps it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlExecuteBody Copy(Option<SqlName>? returnStatusName = null, bool? assign = null, TSqlModuleName moduleName = null, Sequence<TSqlExecuteArg> parameters = null, Option<TSqlWithExecuteClause>? withClause = null, Sequence<SqlExecuteBodyOption> executeOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyExecuteBody(returnStatusName, assign, moduleName, parameters, withClause, executeOptions, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected virtual TSqlExecuteBody CopyExecuteBody(
            Option<SqlName>? returnStatusName, bool? assign, TSqlModuleName moduleName, Sequence<TSqlExecuteArg> parameters, Option<TSqlWithExecuteClause>? withClause, Sequence<SqlExecuteBodyOption> executeOptions, ICopyTrackerTokenSource trackerTokenSource)
        {
            var result = TSqlEmit.Instance.CreateExecuteBody(
                returnStatusName is null ? this.ReturnStatusName : returnStatusName.Value,
                assign is null ? this.Assign : (assign.Value ? (Option<SqlOperator>)(SqlOperator)Miberia.AnsiSql.AST.Operator.Assign : Option.Empty),
                moduleName ?? this.ModuleName,
                parameters ?? this.Parameters,
                withClause is null ? this.WithClause : withClause.Value,
                executeOptions ?? this.ExecuteOptions
            );
            // The copy is recorded against the tracker token source, so the new node can be
            // related back to this one.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the options inherited from the base class, passes through the
            // replacer context. The node is then rebuilt through the emitter.
            return TSqlEmit.Instance.CreateExecuteBody(
                ctx.Apply(ReturnStatusName),
                ctx.Apply(Assign),
                ctx.Apply(ModuleName),
                ctx.Apply(Parameters),
                ctx.Apply(WithClause),
                ctx.Apply(ExecuteOptions)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlExecuteBody>
        {
            public override long Key
            {
                // The constant key identifies this node type in serialized data, so it must stay
                // unique and unchanged.
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TSqlExecuteBody node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject and the slot order in
                // GetSlot exactly.
                node.ReturnStatusName.Serialize(ctx);
                node.Assign.Serialize(ctx);
                ctx.Write(node.ModuleName);
                node.Parameters.Serialize(ctx);
                node.WithClause.Serialize(ctx);
                node.ExecuteOptions.Serialize(ctx);
            }

            protected override TSqlExecuteBody CreateObject(SerializerContext ctx)
            {
                // Uses the filler-based constructor, so deserialized nodes skip null-member
                // validation.
                return new TSqlExecuteBody(
                    Option<SqlName>.Read(ctx),
                    Option<SqlOperator>.Read(ctx),
                    (TSqlModuleName)ctx.Read(),
                    Sequence<TSqlExecuteArg>.Read(ctx),
                    Option<TSqlWithExecuteClause>.Read(ctx),
                    Sequence<SqlExecuteBodyOption>.Read(ctx), 0
                );
            }
        }

        const long uniqueKey = 639276723842287414;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlExecuteBody>
        {
            public MemberProxy<SqlName> GetReturnStatusNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.returnStatusName);
            }

            private BaseBuilder.Member<SqlName> returnStatusName;

            bool? assign;

            public MemberProxy<TSqlModuleName> GetModuleNameSlot()
            {
                return CreateMemberProxy<Builder, TSqlModuleName>(this, static builder => ref builder.moduleName);
            }

            private BaseBuilder.Member<TSqlModuleName> moduleName;

            Sequence<TSqlExecuteArg> parameters;
            SequenceBuilder<TSqlExecuteArg> parametersBuilder;

            public MemberProxy<TSqlWithExecuteClause> GetWithClauseSlot()
            {
                return CreateMemberProxy<Builder, TSqlWithExecuteClause>(this, static builder => ref builder.withClause);
            }

            private BaseBuilder.Member<TSqlWithExecuteClause> withClause;

            Sequence<SqlExecuteBodyOption> executeOptions;
            SequenceBuilder<SqlExecuteBodyOption> executeOptionsBuilder;

            public Builder(TSqlExecuteBody origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    // Optional members are copied only when present, which leaves their builder
                    // members unset otherwise.
                    if (origin.ReturnStatusName.HasValue)
                    {
                        this.returnStatusName.Value = origin.ReturnStatusName.Value;
                    }

                    if (origin.Assign.HasValue)
                    {
                        // Stores true whenever the origin has an operator. When the origin has
                        // none, the field stays null, and BuildImpl then keeps the origin's empty
                        // operator through Copy.
                        this.assign = origin.Assign.HasValue;
                    }

                    this.moduleName.Value = origin.ModuleName;
                    this.parameters = origin.Parameters;

                    if (origin.WithClause.HasValue)
                    {
                        this.withClause.Value = origin.WithClause.Value;
                    }

                    this.executeOptions = origin.ExecuteOptions;
                }
            }

            public override int TypeId => TSqlConstants.ExecuteBody;

            public SqlName ReturnStatusName
            {
                get
                {
                    return returnStatusName.Value;
                }
                // Setting a value goes through the member and passes this builder along, so the
                // builder can track the change.
                set => returnStatusName.SetValue(value, this);
            }

            public TBuilder GetReturnStatusNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref returnStatusName);

            public void SetReturnStatusNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName => returnStatusName.SetBuilder(builder, this);

            public bool? Assign
            {
                get
                {
                    return assign;
                }
                set
                {
                    assign = value;
                    SetModified();
                }
            }

            public TSqlModuleName ModuleName
            {
                get
                {
                    return moduleName.Value;
                }
                // Only the module name is mandatory, so a null is rejected here rather than when
                // the node is built.
                set => moduleName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ModuleName value can't be null."), this);
            }

            public TBuilder GetModuleNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlModuleName
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref moduleName);

            public void SetModuleNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlModuleName => moduleName.SetBuilder(builder, this);

            public SequenceBuilder<TSqlExecuteArg> ParametersBuilder =>
                parametersBuilder ??= CreateSequenceBuilder(parameters);

            public Sequence<TSqlExecuteArg> Parameters
            {
                get
                {
                    return parameters;
                }
                set
                {
                    parameters = value;
                    SetModified();
                    // The cached builder is dropped so that a value assigned after
                    // ParametersBuilder was used is not overridden by the older builder's output.
                    parametersBuilder = null;
                }
            }

            public TSqlWithExecuteClause WithClause
            {
                get
                {
                    return withClause.Value;
                }
                set => withClause.SetValue(value, this);
            }

            public TBuilder GetWithClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlWithExecuteClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref withClause);

            /// <summary>
            /// Convenience overload that uses the WITH clause node's own factory.
            /// </summary>
            public TSqlWithExecuteClause.Builder GetWithClauseBuilder() =>
                GetWithClauseBuilder(TSqlWithExecuteClause.Factory);

            public void SetWithClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlWithExecuteClause => withClause.SetBuilder(builder, this);

            public SequenceBuilder<SqlExecuteBodyOption> ExecuteOptionsBuilder =>
                executeOptionsBuilder ??= CreateSequenceBuilder(executeOptions);

            public Sequence<SqlExecuteBodyOption> ExecuteOptions
            {
                get
                {
                    return executeOptions;
                }
                set
                {
                    executeOptions = value;
                    SetModified();
                    // Dropped for the same reason as in the Parameters setter: a later assignment
                    // must take effect at build time.
                    executeOptionsBuilder = null;
                }
            }

            protected override TSqlExecuteBody BuildImpl()
            {
                // When editing an existing node, each member takes its sub-builder's result first
                // and its plain value second. The members are then passed to Copy, so unchanged
                // members and copy tracking are kept.
                if (Origin is not null) return Origin.Copy(returnStatusName: Option.New(returnStatusName.Builder?.Build() ?? returnStatusName.Value),
					assign: assign,
					moduleName: moduleName.GetValue(),
					parameters: parametersBuilder?.Build() ?? parameters,
					withClause: Option.New(withClause.Builder?.Build() ?? withClause.Value),
					executeOptions: executeOptionsBuilder?.Build() ?? executeOptions,
					trackerTokenSource: CopyTrackerToken);
				try
				{
					// A builder without an origin creates a fresh node through the emitter and
					// attaches the collected comments.
					return TSqlEmit.Instance.ExecuteBody(moduleName: moduleName.GetValue(),
					returnStatusName: returnStatusName.Builder?.Build() ?? returnStatusName.Value, assign: assign,
					parameters: parametersBuilder?.Build() ?? parameters,
					withClause: withClause.Builder?.Build() ?? withClause.Value,
					executeOptions: executeOptionsBuilder?.Build() ?? executeOptions,
					comments: Comments);
				}
                catch (ArgumentNullException missing)
                {
                    // A missing required member surfaces from the emitter as ArgumentNullException
                    // and is converted into the builder's missing-member exception.
                    throw GetMissingMemberException(missing);
                }
            }
        }
    }
}
