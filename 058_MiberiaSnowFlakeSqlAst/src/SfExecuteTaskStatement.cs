/*
 * Represents an immutable syntax node for EXECUTE TASK name with an optional RETRY LAST clause,
 * holding the Execute and Task keywords, a required name and an Option-wrapped retry clause. The
 * internal constructors null-check the three required members before chaining to field-only
 * protected constructors, while the error constructors leave everything unset. GetSlot, Replace
 * and the Serializer walk the members in the same order: Execute, Task, Name, RetryLastClause.
 * Edits go through Copy or the nested Builder, both of which keep the two keywords from the
 * original node and rebuild through SfEmit.
 */
using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast;

/// <summary>
/// EXECUTE TASK foo [RETRY LAST]
/// </summary>
public class SfExecuteTaskStatement : SqlStat, ISqlTopLevelStatement, global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement, ISfAst
{
    public readonly SqlKeyword Execute;
    public readonly SfKeyword Task;
    public readonly ISqlName Name;
    public readonly Option<SfRetryLastClause> RetryLastClause;
    public const string NodeName = "ExecuteTaskStatement";
    /// <summary>
    /// Set from SfLanguageServices.InitToken by the static constructor, so SfLanguageServices is
    /// initialized before any node of this type exists; every instance constructor reads it.
    /// </summary>
    private static readonly Nil InitToken;
    private static NodeFactory factory;
    /// <summary>
    /// Exposed as Serializer.Key, which identifies this serializer.
    /// </summary>
    private const long uniqueKey = 639276724023023710L;

    /// <summary>
    /// Validation runs inside the constructor initializer and throws before the base constructor
    /// runs. RetryLastClause is not checked because it is optional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfExecuteTaskStatement(SqlKeyword execute, SfKeyword task, ISqlName name, Option<SfRetryLastClause> retryLastClause)
        : this(MemberValidation(execute, task, name) ? execute : null, task, name, retryLastClause, 0)

    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword execute, SfKeyword task, ISqlName name)
    {
        {
            // Only the first null is reported, in the order Execute, Task, Name; for example, with
            // task and name both null the exception names Task.
            var temp0 = default(string);
            if (execute == null)
                temp0 = nameof(Execute);
            else if (task == null)
                temp0 = nameof(Task);
            else
            {
                if (name == null)
                    temp0 = nameof(Name);
            }
            if (temp0 != null)
                throw new ArgumentNullException(temp0, "SfExecuteTaskStatement must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Assigns fields without checks; the validating constructors and Serializer.CreateObject end
    /// here, and the trailing int is not read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfExecuteTaskStatement(SqlKeyword execute, SfKeyword task, ISqlName name, Option<SfRetryLastClause> retryLastClause, int __filler)
        : base(0)
    {
        _ = InitToken;
        this.Execute = execute;
        this.Task = task;
        this.Name = name;
        this.RetryLastClause = retryLastClause;
    }

    [ExcludeFromCodeCoverage]
    internal SfExecuteTaskStatement(SqlKeyword execute, SfKeyword task, ISqlName name, Option<SfRetryLastClause> retryLastClause, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(execute, task, name) ? execute : null, task, name, retryLastClause)

    {
    }

    /// <summary>
    /// The location path passes isError false to the base; the error constructors below pass true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfExecuteTaskStatement(ref LocationInfo locationInfo, SqlKeyword execute, SfKeyword task, ISqlName name, Option<SfRetryLastClause> retryLastClause)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        this.Execute = execute;
        this.Task = task;
        this.Name = name;
        this.RetryLastClause = retryLastClause;
    }

    [ExcludeFromCodeCoverage]
    protected SfExecuteTaskStatement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// NodeFactory uses this to make an error node from raw text; all members keep their default
    /// values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfExecuteTaskStatement(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// NodeFactory uses this to make an error node at a location; all members keep their default
    /// values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfExecuteTaskStatement(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfExecuteTaskStatement(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.ExecuteTaskStatement;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Indices 0 to 3 follow member order and must agree with SlotCount; any other index throws
        // ArgumentException.
        switch (index)
        {
            case 0:
                return slot.Fill(Execute);
            case 1:
                return slot.Fill(Task);
            case 2:
                return slot.Fill(Name);
            case 3:
                // The optional clause fills the slot itself, through Option.Fill.
                return RetryLastClause.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;
    /// <summary>
    /// Created on first access and cached in the factory field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SfExecuteTaskStatement, SfExecuteTaskStatement.Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    public SfExecuteTaskStatement Copy(ISqlName name = null, Option<SfRetryLastClause>? retryLastClause = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Null name or a null Option means keep the current value, so passing an Option explicitly
        // is the only way to change RetryLastClause. Execute and Task are always reused.
        var ret = SfEmit.Instance.CreateExecuteTaskStatement(Execute, Task, name ?? Name, retryLastClause ?? RetryLastClause);
        // Links the copy to this node through the tracker token source, which may be null.
        this.TrackCopy(ret, trackerTokenSource);
        return ret;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every member, the keywords included, passes through the context before a new node is
        // created.
        return SfEmit.Instance.CreateExecuteTaskStatement(
            ctx.Apply(this.Execute),
            ctx.Apply(this.Task),
            ctx.Apply(this.Name),
            ctx.Apply(this.RetryLastClause));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => SfLanguageServices.Instance;

    static SfExecuteTaskStatement()
    {
        InitToken = SfLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfExecuteTaskStatement, SfExecuteTaskStatement.Builder>
    {
        protected override SfExecuteTaskStatement CreateErrorNode(ref LocationInfo location)
        {
            return new SfExecuteTaskStatement(ref location);
        }

        protected override SfExecuteTaskStatement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfExecuteTaskStatement(text);
        }

        public override SfExecuteTaskStatement.Builder CreateBuilder(SfExecuteTaskStatement node)
        {
            return new SfExecuteTaskStatement.Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SfExecuteTaskStatement>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SfExecuteTaskStatement node, SerializerContext ctx)
        {
            // Write order must match CreateObject: Execute, Task, Name, then the Option, which
            // writes itself.
            ctx.Write(node.Execute);
            ctx.Write(node.Task);
            ctx.Write(node.Name);
            node.RetryLastClause.Serialize(ctx);
        }

        protected override SfExecuteTaskStatement CreateObject(SerializerContext ctx)
        {
            // Uses the non-validating constructor, so a null read back from the stream is not
            // rejected here.
            return new SfExecuteTaskStatement((SqlKeyword)ctx.Read(), (SfKeyword)ctx.Read(), (ISqlName)ctx.Read(), Option<SfRetryLastClause>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfExecuteTaskStatement>
    {
        /// <summary>
        /// There are builder members only for Name and RetryLastClause; the keywords come from
        /// Origin.
        /// </summary>
        private BaseBuilder.Member<ISqlName> name;
        private BaseBuilder.Member<SfRetryLastClause> retryLastClause;

        public Builder(SfExecuteTaskStatement origin = null) : base(origin)
        {
           if (origin != null)
           {
                this.name.Value = origin.Name;
                // The retry clause is copied only when the origin has one, so it stays unset
                // otherwise.
                if (origin.RetryLastClause.HasValue)
                    this.retryLastClause.Value = origin.RetryLastClause.Value;
            }
        }

        public override Int32 TypeId => SfConstants.ExecuteTaskStatement;

        public ISqlName Name
        {
            get => name.Value;
            // Null is rejected right away; a Name that was never set fails only in BuildImpl.
            set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
        }

        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : class, ISqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlName, TNode, TBuilder>(factory, ref name);
        }

        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlName
        {
            name.SetBuilder((IAstBuilder<ISqlName>)builder, this);
        }

        public MemberProxy<ISqlName> GetNameSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, ISqlName>(this, builder => ref builder.name);
        }

        public SfRetryLastClause RetryLastClause
        {
            get => retryLastClause.Value;
            // Unlike Name, this setter passes null through without throwing, because the clause is
            // optional.
            set => retryLastClause.SetValue(value, this);
        }

        /// <summary>
        /// Returns a builder bound to the retryLastClause member; BuildImpl then prefers that
        /// builder's result over a plain value.
        /// </summary>
        public TBuilder GetRetryLastClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SfRetryLastClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SfRetryLastClause, TNode, TBuilder>(factory, ref retryLastClause);
        }

        public void SetRetryLastClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfRetryLastClause
        {
            retryLastClause.SetBuilder((IAstBuilder<SfRetryLastClause>)builder, this);
        }

        public MemberProxy<SfRetryLastClause> GetRetryLastClauseSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SfRetryLastClause>(this, builder => ref builder.retryLastClause);
        }

        protected override SfExecuteTaskStatement BuildImpl()
        {
            if (Origin != null)
                return Origin.Copy(name.GetValue(), Option.New(((IBuilder<SfRetryLastClause>)retryLastClause.Builder)?.Build() ?? retryLastClause.Value), CopyTrackerToken);
            try
            {
                // Without an origin, SfEmit gets the name, the clause and Comments. An unset Name
                // surfaces as ArgumentNullException and is rethrown as a missing-member error.
                return SfEmit.Instance.ExecuteTaskStatement(name.GetValue(), ((IBuilder<SfRetryLastClause>)retryLastClause.Builder)?.Build() ?? retryLastClause.Value, Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
