/*
 * Defines an immutable syntax-tree node for a Snowflake CREATE TASK statement, together with its
 * factory, mutable Builder and serializer. The node holds eight children in a fixed order: Create,
 * OrReplace, Task, IfNotExists, Name, Options, Aas and Statement. Slot access, the serializer's
 * write and read order, and Replace all walk the children in that same order. Changes go through
 * Copy or a Builder, and both produce a new node through SfEmit.Instance. Error nodes carry only
 * location information or raw text and are made by the nested NodeFactory.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using global::SnowFlake.Common.Script.Ast;
    using System.ComponentModel.Composition;

    [ExcludeFromCodeCoverage]
    public class SfCreateTask : SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement, ISfAst
    {
        /// <summary>
        /// Validation runs inside the constructor initializer because no statement can come before
        /// the chained call. MemberValidation either throws or returns true, so the ternary always
        /// passes create through unchanged.
        /// </summary>
        internal SfCreateTask(SqlKeyword create, Option<SqlOrReplace> orReplace, SfKeyword task, Option<SqlIfNotExists> ifNotExists, ISqlName name, Sequence<ISfCreateTaskOption> options, SqlKeyword aas, ISqlStatement statement) : this(MemberValidation(create, task, name, options, aas, statement) ? create : default, orReplace, task, ifNotExists, name, options, aas, statement, 0)
        {
        }

        /// <summary>
        /// Only the first null member is reported, checked in parameter order. For example, if task
        /// and name are both null, the exception's parameter name is "Task". OrReplace and
        /// IfNotExists are not checked because they are Option values, and an absent clause is
        /// legal.
        /// </summary>
        private static bool MemberValidation(SqlKeyword create, SfKeyword task, ISqlName name, Sequence<ISfCreateTaskOption> options, SqlKeyword aas, ISqlStatement statement)
        {
            string name1 = null;
            if (create == null) name1 = "Create"  ;
            else if (task == null) name1 = "Task"  ;
            else if (name == null) name1 = "Name"  ;
            else if (options == null) name1 = "Options"  ;
            else if (aas == null) name1 = "Aas"  ;
            else if (statement == null) name1 = "Statement"  ;
            if (name1 != null) throw new ArgumentNullException(name1, "SfCreateTask must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the internal one.
        /// Serializer.CreateObject calls it to rebuild nodes without running MemberValidation.
        /// </summary>
        protected SfCreateTask(SqlKeyword create, Option<SqlOrReplace> orReplace, SfKeyword task, Option<SqlIfNotExists> ifNotExists, ISqlName name, Sequence<ISfCreateTaskOption> options, SqlKeyword aas, ISqlStatement statement, int __filler) : base(0)
        {
            // Reading InitToken makes sure the static constructor, which reads
            // SfLanguageServices.InitToken, has run before any member is assigned.
            _ = SfCreateTask.InitToken;

            Create = create;
            OrReplace = orReplace;
            Task = task;
            IfNotExists = ifNotExists;
            Name = name;
            Options = options;
            Aas = aas;
            Statement = statement;
        }

        /// <summary>
        /// This is the same validation-before-chaining step as the location-less constructor, but
        /// source location information is carried to the base class.
        /// </summary>
        internal SfCreateTask(SqlKeyword create, Option<SqlOrReplace> orReplace, SfKeyword task, Option<SqlIfNotExists> ifNotExists, ISqlName name, Sequence<ISfCreateTaskOption> options, SqlKeyword aas, ISqlStatement statement, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, task, name, options, aas, statement) ? create : default, orReplace, task, ifNotExists, name, options, aas, statement)
        {
        }

        /// <summary>
        /// Passing false to the base constructor marks the node as a normal node rather than an
        /// error node.
        /// </summary>
        protected SfCreateTask(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOrReplace> orReplace, SfKeyword task, Option<SqlIfNotExists> ifNotExists, ISqlName name, Sequence<ISfCreateTaskOption> options, SqlKeyword aas, ISqlStatement statement) : base(ref locationInfo, false)
        {
            _ = SfCreateTask.InitToken;

            Create = create;
            OrReplace = orReplace;
            Task = task;
            IfNotExists = ifNotExists;
            Name = name;
            Options = options;
            Aas = aas;
            Statement = statement;
        }

        /// <summary>
        /// This constructor lets a derived type pick the error flag while leaving every child
        /// member unset.
        /// </summary>
        protected SfCreateTask(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = SfCreateTask.InitToken;

        }

        /// <summary>
        /// It builds an error node from raw text and is used by NodeFactory.CreateErrorNode; all
        /// child fields stay at their defaults.
        /// </summary>
        protected internal SfCreateTask(Sequence<PlainAtom> text) : base(text)
        {
            _ = SfCreateTask.InitToken;

        }

        /// <summary>
        /// Passing true marks this as an error node at the given location; NodeFactory uses it for
        /// location-only errors.
        /// </summary>
        protected internal SfCreateTask(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = SfCreateTask.InitToken;

        }

        protected SfCreateTask(PlainAtom node) : base(node)
        {
            _ = SfCreateTask.InitToken;

        }

        protected override int AstType { get => SfConstants.CreateTask; }

        /// <summary>
        /// Indexes 0 to 7 match SlotCount and the order of the fields. Option and Sequence members
        /// fill the slot themselves because they may be empty. Any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return OrReplace.Fill(ref slot);
                case 2: return slot.Fill(Task);
                case 3: return IfNotExists.Fill(ref slot);
                case 4: return slot.Fill(Name);
                case 5: return Options.Fill(ref slot);
                case 6: return slot.Fill(Aas);
                case 7: return slot.Fill(Statement);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 8;

        private static NodeFactory factory;

        /// <summary>
        /// The NodeFactory is created on the first access to Factory and then reused.
        /// </summary>
        public static Factory<SfCreateTask, Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SfCreateTask, Builder>
        {
            protected override SfCreateTask CreateErrorNode(ref LocationInfo location)
            {
                return new SfCreateTask(ref location);
            }

            protected override SfCreateTask CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCreateTask(text);
            }

            public override Builder CreateBuilder(SfCreateTask node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Creates a new SfCreateTask Node.
        /// </summary>
        /// <param name="orReplace">Old value: <see cref="SfCreateTask.OrReplace"/></param>
        /// <param name="ifNotExists">Old value: <see cref="SfCreateTask.IfNotExists"/></param>
        /// <param name="name">Old value: <see cref="SfCreateTask.Name"/></param>
        /// <param name="options">Old value: <see cref="SfCreateTask.Options"/></param>
        /// <param name="statement">Old value: <see cref="SfCreateTask.Statement"/></param>
        /// <param name="trackerTokenSource">The token issuer to track how nodes are copied and associated. See <see cref="LocationInfo"/></param>
        [ExcludeFromCodeCoverage]
        public SfCreateTask Copy(Option<SqlOrReplace>? orReplace = default, Option<SqlIfNotExists>? ifNotExists = default, ISqlName name = default, Sequence<ISfCreateTaskOption> options = default, ISqlStatement statement = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = SfEmit.Instance.CreateCreateTask(Create, orReplace.HasValue? orReplace.Value : OrReplace, Task, ifNotExists.HasValue? ifNotExists.Value : IfNotExists, name ?? Name, options ?? Options, Aas, statement ?? Statement);
            // The new node is recorded against trackerTokenSource so copies can be associated with
            // this node.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the keyword tokens, goes through the replacer context before
            // the node is rebuilt, so a replacement anywhere in the subtree produces a new CREATE
            // TASK node.
            return SfEmit.Instance.CreateCreateTask(ctx.Apply(this.Create), ctx.Apply(this.OrReplace), ctx.Apply(this.Task), ctx.Apply(this.IfNotExists), ctx.Apply(this.Name), ctx.Apply(this.Options), ctx.Apply(this.Aas), ctx.Apply(this.Statement));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SfCreateTask>
        {
            /// <summary>
            /// Settable members are copied from origin when one is given. Absent Option values
            /// leave their members unset, and options is held as a plain Sequence until
            /// OptionsBuilder is first used.
            /// </summary>
            public Builder(SfCreateTask origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.OrReplace.HasValue) this.orReplace.Value = origin.OrReplace.Value;
                    if (origin.IfNotExists.HasValue) this.ifNotExists.Value = origin.IfNotExists.Value;
                    this.name.Value = origin.Name;
                    this.options = origin.Options;
                    this.statement.Value = origin.Statement;
                }
            }

            public override int TypeId => SfConstants.CreateTask;

            private Member<SqlOrReplace> orReplace;
            public SqlOrReplace OrReplace
            {
                get => orReplace.Value;
                set => orReplace.SetValue(value, this);
            }

            public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrReplace where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlOrReplace, TNode, TBuilder>(factory, ref orReplace);
            }

            public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrReplace
            {
                orReplace.SetBuilder(builder, this);
            }

            public MemberProxy<SqlOrReplace> GetOrReplaceSlot()
            {
                return CreateMemberProxy(
                    this, static self => ref self.orReplace);
            }

            private Member<SqlIfNotExists> ifNotExists;
            public SqlIfNotExists IfNotExists
            {
                get => ifNotExists.Value;
                set => ifNotExists.SetValue(value, this);
            }

            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifNotExists);
            }

            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {
                ifNotExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
            {
                return CreateMemberProxy(
                    this, static self => ref self.ifNotExists);
            }

            private Member<ISqlName> name;
            public ISqlName Name
            {
                get => name.Value;
                // A null Name is rejected at once, while OrReplace and IfNotExists accept any
                // value.
                set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<ISqlName> GetNameSlot()
            {
                return CreateMemberProxy(
                    this, static self => ref self.name);
            }

            private SequenceBuilder<ISfCreateTaskOption> optionsBuilder;
            /// <summary>
            /// The sequence builder is created lazily from the current options. Once it exists,
            /// BuildImpl uses its result instead of the options field.
            /// </summary>
            public SequenceBuilder<ISfCreateTaskOption> OptionsBuilder => optionsBuilder ??= CreateSequenceBuilder(options);

            private Sequence<ISfCreateTaskOption> options;
            public Sequence<ISfCreateTaskOption> Options
            {
                get => options;
                // Assigning a new sequence drops any existing OptionsBuilder. Without this,
                // BuildImpl would prefer the old builder's contents over the value just set.
                set
                {
                    options = value;
                    SetModified();
                    optionsBuilder = null;
                }
            }

            private Member<ISqlStatement> statement;
            public ISqlStatement Statement
            {
                get => statement.Value;
                // As with Name, a null Statement is rejected when it is set.
                set => statement.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Statement value can't be null."), this);
            }

            public TBuilder GetStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlStatement where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlStatement, TNode, TBuilder>(factory, ref statement);
            }

            public void SetStatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlStatement
            {
                statement.SetBuilder(builder, this);
            }

            public MemberProxy<ISqlStatement> GetStatementSlot()
            {
                return CreateMemberProxy(
                    this, static self => ref self.statement);
            }

            protected override SfCreateTask BuildImpl()
            {
                // With an origin, the node is built through Copy, so Create, Task and Aas come
                // from the origin and the copy is tracked with CopyTrackerToken. A nested
                // builder's result takes precedence over a stored value for each member.
                if (Origin != null)
                {
                    return Origin.Copy
                        (Option.New<SqlOrReplace>(orReplace.Builder?.Build() ?? orReplace.Value),
                        Option.New<SqlIfNotExists>(ifNotExists.Builder?.Build() ?? ifNotExists.Value),
                        name.GetValue(),
                        optionsBuilder?.Build() ?? options,
                        statement.GetValue(), CopyTrackerToken);
                }
                // Without an origin, the keyword tokens are not supplied here;
                // SfEmit.Instance.CreateTask receives the members and Comments, and any
                // ArgumentNullException it raises becomes a missing-member exception.
                try
                {
                    return SfEmit.Instance.CreateTask
                        (name.GetValue(),
                        statement.GetValue(),
                        orReplace.Builder?.Build() ?? orReplace.Value,
                        ifNotExists.Builder?.Build() ?? ifNotExists.Value,
                        optionsBuilder?.Build() ?? options, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

        }

        /// <summary>
        /// This is the node name as a string constant.
        /// </summary>
        public const string NodeName = "CreateTask";

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfCreateTask>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SfCreateTask node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject exactly, or the
                // children will be read into the wrong members.
                ctx.Write(node.Create);
                node.OrReplace.Serialize(ctx);
                ctx.Write(node.Task);
                node.IfNotExists.Serialize(ctx);
                ctx.Write(node.Name);
                node.Options.Serialize(ctx);
                ctx.Write(node.Aas);
                ctx.Write(node.Statement);
            }

            protected override SfCreateTask CreateObject(SerializerContext ctx)
            {
                // Children are read back in the order they were written and passed to the filler
                // constructor, so no null check is run on deserialized data.
                return new SfCreateTask((SqlKeyword)ctx.Read(), Option<SqlOrReplace>.Read(ctx), (SfKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (ISqlName)ctx.Read(), Sequence<ISfCreateTaskOption>.Read(ctx), (SqlKeyword)ctx.Read(), (ISqlStatement)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276724022861408L;

        /// <summary>
        /// Language services for this node come from the shared SfLanguageServices instance.
        /// </summary>
        public override LanguageServices Services { get => SfLanguageServices.Instance; }

        public readonly SqlKeyword Create;

        /// <summary>
        /// This field may be empty when the statement has no OR REPLACE clause.
        /// </summary>
        public readonly Option<SqlOrReplace> OrReplace;

        public readonly SfKeyword Task;

        /// <summary>
        /// This field may be empty when the statement has no IF NOT EXISTS clause.
        /// </summary>
        public readonly Option<SqlIfNotExists> IfNotExists;

        public readonly ISqlName Name;

        public readonly Sequence<ISfCreateTaskOption> Options;

        public readonly SqlKeyword Aas;

        public readonly ISqlStatement Statement;

        /// <summary>
        /// This field exists only so constructors can force the static constructor to run.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Assigning SfLanguageServices.InitToken here ties this type's initialization to that
        /// class's static setup.
        /// </summary>
        static SfCreateTask()
        {
            InitToken = SfLanguageServices.InitToken;
        }
    }
}
