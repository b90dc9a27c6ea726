/*
 * Represents a DB2 importing option whose only child is a function expression held in Container.
 * It follows the same node pattern as the other AST nodes: validating internal constructors,
 * unvalidated protected ones for serialization and error nodes, Copy and Replace built through
 * Db2Emit, a lazily created NodeFactory, and a Builder that edits the single member. Error nodes
 * leave Container null.
 */
namespace Miberia.DB2.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

public class Db2ContainerOption : Db2ImportingOption
{
    public readonly SqlFunctionExpr Container;

    public const string NodeName = "ContainerOption";

    /// <summary>
    /// Created on the first read of Factory and cached for later reads.
    /// </summary>
    private static Db2ContainerOption.NodeFactory factory;

    /// <summary>
    /// Returned as Serializer.Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723740331543L;

    /// <summary>
    /// A null container throws ArgumentNullException naming Container before the chained
    /// constructor runs; otherwise the argument is passed on unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2ContainerOption(SqlFunctionExpr container)
        : this(MemberValidation(container) ? container : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlFunctionExpr container)
    {
        if (container == null)
        {
            throw new ArgumentNullException(nameof(Container), $"{nameof(Db2ContainerOption)} must not contain null members.");
        }
        
        return true;
    }

    /// <summary>
    /// The int parameter only separates this unvalidated overload from the validating one-argument
    /// constructor. CreateObject uses it, so deserialized nodes skip the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2ContainerOption(SqlFunctionExpr container, int __filler)
        : base(0)
    {
        this.Container = container;
    }

    /// <summary>
    /// Validates like the plain constructor, then records the location with isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2ContainerOption(SqlFunctionExpr container, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(container) ? container : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2ContainerOption(ref LocationInfo locationInfo, SqlFunctionExpr container)
        : base(ref locationInfo, false)
    {
        this.Container = container;
    }

    [ExcludeFromCodeCoverage]
    protected Db2ContainerOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Used by NodeFactory for text-based error nodes; Container stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2ContainerOption(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Error-node constructor: it passes isError true and leaves Container unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2ContainerOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2ContainerOption(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => Db2Constants.ContainerOption;

    /// <summary>
    /// Only index 0 is valid, which matches SlotCount 1; any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Container);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// Gets a node factory that can be used to create new individual nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<Db2ContainerOption, Db2ContainerOption.Builder> Factory => factory ??= new Db2ContainerOption.NodeFactory();

    /// <summary>
    /// Passing null keeps the current Container, so Copy always yields a node with a container. The
    /// new node and the token source go to TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ContainerOption Copy(SqlFunctionExpr? container = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var newNode = Db2Emit.Instance.CreateContainerOption(container ?? this.Container);
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    /// <summary>
    /// Rebuilds the node from the context's replacement for Container.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return Db2Emit.Instance.CreateContainerOption(
            ctx.Apply(this.Container));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2ContainerOption, Db2ContainerOption.Builder>
    {
        protected override Db2ContainerOption CreateErrorNode(ref LocationInfo location)
        {
            return new Db2ContainerOption(ref location);
        }

        protected override Db2ContainerOption CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new Db2ContainerOption(text);
        }

        public override Db2ContainerOption.Builder CreateBuilder(Db2ContainerOption node)
        {
            return new Db2ContainerOption.Builder(node);
        }
    }

    /// <summary>
    /// Provides a serializer for Db2ContainerOption object
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2ContainerOption>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(Db2ContainerOption node, SerializerContext ctx)
        {
            ctx.Write(node.Container);
        }

        /// <summary>
        /// Reads back the single child that WriteChildren wrote and casts it to SqlFunctionExpr.
        /// </summary>
        protected override Db2ContainerOption CreateObject(SerializerContext ctx)
        {
            return new Db2ContainerOption((SqlFunctionExpr)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2ContainerOption>
    {
        private Member<SqlFunctionExpr> container;

        public Builder(Db2ContainerOption? origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                this.container.Value = origin.Container;
            }
        }

		public override int TypeId => Db2Constants.ContainerOption;

        public SqlFunctionExpr Container
        {
            get { return container.Value; }
            // Null is rejected, so the member can only be replaced, not cleared, through this
            // setter.
            set { container.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Container value can't be null."), this); }
        }

        /// <summary>
        /// Gets a new builder for Container
        /// </summary>
        public TBuilder GetContainerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlFunctionExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder(factory, ref container);
        }

        /// <summary>
        /// Shortcut that uses SqlFunctionExpr.Factory as the factory for the generic overload.
        /// </summary>
        public SqlFunctionExpr.Builder GetContainerBuilder()
        {
            return GetContainerBuilder<SqlFunctionExpr, SqlFunctionExpr.Builder>(SqlFunctionExpr.Factory);
        }

        /// <summary>
        /// Sets a new builder for Container
        /// </summary>
        public void SetContainerBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlFunctionExpr
        {
            this.container.SetBuilder(builder, this);
        }

        public MemberProxy<SqlFunctionExpr> GetContainerSlot()
        {
            return CreateMemberProxy(this, static builder => ref builder.container);
        }

        /// <summary>
        /// With an Origin set, the result is a copy of it with the builder's container. Otherwise a
        /// new node is made through Db2Emit, and an unset container surfaces as
        /// GetMissingMemberException.
        /// </summary>
        protected override Db2ContainerOption BuildImpl()
        {
            if (this.Origin != null)
                return this.Origin.Copy(container.GetValue(), CopyTrackerToken);

            try
            {
                return Db2Emit.Instance.ContainerOption(container.GetValue());
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
