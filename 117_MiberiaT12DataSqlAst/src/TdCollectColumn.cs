using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast
{
/// <summary>
/// This is a compound node that represents the 'CollectColumn' grammar. The children of this node are:
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class TdCollectColumn : TdCollectExpr
{
    #region Static

    /// <summary>
    /// The name of this node.
    /// </summary>
    public const string NodeName = "CollectColumn";

    /// <summary>
    /// Created lazily by the Factory getter; the getter has no lock, so two threads reading it at
    /// first use may each create an instance, and the later write wins.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// This is the node export key.
    /// </summary>
    private const long uniqueKey = 639276723623951581L;

    /// <summary>
    /// Factory method for the 'CollectColumn' node.
    /// </summary>
    /// <param name="column">The column child.</param>
    /// <param name="columnOptions">The columnOptions child.</param>
    internal TdCollectColumn(Miberia.AnsiSql.AST.SqlKeyword column, Miberia.T12Data.Sql.Ast.TdCollectColumnOptions columnOptions)
        : this(MemberValidation(column, columnOptions) ? column : null, columnOptions, 0)
    {
    }

    /// <summary>
    /// Runs inside the constructor initializer, so a null child throws before any field is set.
    /// Column is checked first, so when both children are null the exception names "Column".
    /// </summary>
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword column, Miberia.T12Data.Sql.Ast.TdCollectColumnOptions columnOptions)
    {
        string nullMember =
            column == null ? "Column" :
            columnOptions == null ? "ColumnOptions" :
            null;
        if (nullMember != null) throw new System.ArgumentNullException(nullMember, "TdCollectColumn must not contain null members.");
        return true;
    }

    /// <summary>
    /// The unused int parameter only gives this signature a different shape from the validating
    /// internal constructor. It skips the null checks, which lets the serializer rebuild a node
    /// from whatever it reads.
    /// </summary>
    protected TdCollectColumn(Miberia.AnsiSql.AST.SqlKeyword column, Miberia.T12Data.Sql.Ast.TdCollectColumnOptions columnOptions, int __filler) : base(0)
    {
        this.Column = column;
        this.ColumnOptions = columnOptions;
    }

    /// <summary>
    /// Factory method with location information for the 'CollectColumn' node.
    /// </summary>
    /// <param name="column">The column child.</param>
    /// <param name="columnOptions">The columnOptions child.</param>
    /// <param name="locationInfo">The location information of the new node</param>
    internal TdCollectColumn(Miberia.AnsiSql.AST.SqlKeyword column, Miberia.T12Data.Sql.Ast.TdCollectColumnOptions columnOptions, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(column, columnOptions) ? column : null, columnOptions)
    {
    }

    /// <summary>
    /// This constructor also skips validation; the internal overload that takes a location runs
    /// MemberValidation before it calls this one.
    /// </summary>
    protected TdCollectColumn(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword column, Miberia.T12Data.Sql.Ast.TdCollectColumnOptions columnOptions) : base(ref locationInfo, false)
    {
        this.Column = column;
        this.ColumnOptions = columnOptions;
    }

    protected TdCollectColumn(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
    }

    protected internal TdCollectColumn(Sequence<PlainAtom> text): base(text)
    {
    }

    /// <summary>
    /// This is a special constructor to handle error scenarios. It creates a node with the NonTerminal Syntax and uses the text as the value of it.
    /// </summary>
    /// <param name="locationInfo">The location information of the new node</param>
    protected internal TdCollectColumn(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {
    }

    protected TdCollectColumn(PlainAtom node) : base(node)
    {}

    #endregion

    #region Children

    /// <summary>
    /// Gets the Atom of type 'Miberia.AnsiSql.AST.SqlKeyword'
    /// </summary>
    public readonly Miberia.AnsiSql.AST.SqlKeyword Column;

    /// <summary>
    /// Gets the Compound of type 'TdCollectColumnOptions'
    /// </summary>
    public readonly Miberia.T12Data.Sql.Ast.TdCollectColumnOptions ColumnOptions;
    #endregion

    #region Overrides

    /// <summary>
    /// Node type.
    /// </summary>
    protected override int AstType { get { return Miberia.T12Data.Sql.Ast.TdConstants.CollectColumn;} }

    /// <summary>
    /// Slot order is 0 = Column, 1 = ColumnOptions and must match SlotCount and the order in
    /// WriteChildren. Any other index throws ArgumentException.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0) return slot.Fill(Column);
        if (index == 1) return slot.Fill(ColumnOptions);
        throw new System.ArgumentException("Index out of bounds");
    }

    protected override int SlotCount { get { return 2; } }

    public static new Factory<TdCollectColumn, Builder> Factory
    {
        get
        {
            if (factory == null) factory = new NodeFactory();
            return factory;
        }
    }

    /// <summary>
    /// Column is always carried over from this node. Only ColumnOptions can be replaced, and
    /// passing null keeps the current options. Because the copy goes through CreateCollectColumn,
    /// the result is never this same instance.
    /// </summary>
    public TdCollectColumn Copy(Miberia.T12Data.Sql.Ast.TdCollectColumnOptions columnOptions = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var node = TdEmit.Instance.CreateCollectColumn(Column, columnOptions ?? ColumnOptions);
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Each child goes through the replacer context, and a new node is made from the results. If
    /// the context maps a child to null, the validation in the creation path is where that null is
    /// caught.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdEmit.Instance.CreateCollectColumn(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Column), ctx.Apply<Miberia.T12Data.Sql.Ast.TdCollectColumnOptions>(ColumnOptions));
    }

    /// <summary>
    /// Factory class for 'CollectColumn'
    /// </summary>
    private class NodeFactory : Factory<TdCollectColumn, Builder>
    {
        protected override TdCollectColumn CreateErrorNode(ref LocationInfo location)
        {
            return new TdCollectColumn(ref location);
        }

        protected override TdCollectColumn CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdCollectColumn(text);
        }

        public override TdCollectColumn.Builder CreateBuilder(TdCollectColumn node)
        {
            return new TdCollectColumn.Builder(node);
        }
    }
    #endregion

    #region Serializer
    /// <summary>
    /// Node serializer.
    /// </summary>
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Miberia.T12Data.Sql.Ast.TdCollectColumn>
    {
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// The reader in CreateObject depends on this write order: Column first, then
        /// ColumnOptions. Changing the order on either side alone breaks every stored tree.
        /// </summary>
        protected override void WriteChildren(Miberia.T12Data.Sql.Ast.TdCollectColumn node, SerializerContext ctx)
        {
            ctx.Write(node.Column);
            ctx.Write(node.ColumnOptions);
        }

        protected override Miberia.T12Data.Sql.Ast.TdCollectColumn CreateObject(SerializerContext ctx)
        {
            // Reads the children in the order they were written and uses the non-validating
            // constructor. The double cast through object lets the untyped result of ctx.Read() be
            // cast to each child type.
            return new Miberia.T12Data.Sql.Ast.TdCollectColumn((Miberia.AnsiSql.AST.SqlKeyword)(object)ctx.Read(), (Miberia.T12Data.Sql.Ast.TdCollectColumnOptions)(object)ctx.Read(), 0);
        }
    }
    #endregion

    #region Builder
    /// <summary>
    /// This is the builder class for the 'CollectColumn' node.
    /// </summary>
    public new class Builder : CompoundBuilder<Miberia.T12Data.Sql.Ast.TdCollectColumn>
    {
        /// <summary>
        /// The builder only holds ColumnOptions. Column cannot be set here, so it comes from Origin
        /// on the copy path or from TdEmit on the fresh path.
        /// </summary>
        private Member<Miberia.T12Data.Sql.Ast.TdCollectColumnOptions> columnOptions;

        public Builder(Miberia.T12Data.Sql.Ast.TdCollectColumn origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                columnOptions.Value = origin.ColumnOptions;
            }
        }

        /// <summary>
        /// Gets the type id.
        /// </summary>
        public override int TypeId
        {
            get
            {
                return Miberia.T12Data.Sql.Ast.TdConstants.CollectColumn;
            }
        }

        /// <summary>
        /// Builder member for ColumnOptions node.
        /// </summary>
        public Miberia.T12Data.Sql.Ast.TdCollectColumnOptions ColumnOptions
        {
            get
            {
                return columnOptions.Value;
            }
            set
            {
                // Null is rejected here to keep the node's non-null rule. To clear the value, a
                // new builder has to be made instead.
                columnOptions.SetValue(value ?? throw new System.ArgumentNullException("value", "ColumnOptions value can't be null."), this);
            }
        }

        /// <summary>
        /// Gets a builder for the ColumnOptions member.
        /// </summary>
        /// <param name="factory">The designated builder factory.</param>
        /// <returns>The builder object for the member.</returns>
        /// <remarks>If the backing store contains a builder then the builder is simply returned, otherwise a new builder is created.</remarks>
        public TBuilder GetColumnOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode:Miberia.T12Data.Sql.Ast.TdCollectColumnOptions
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref columnOptions);
        }

        /// <summary>
        /// Sets the builder to be used for the member. This method should only be used if a builder has not yet been requested.
        /// </summary>
        /// <typeparam name="TNode">The type of the node.</typeparam>
        /// <param name="builder">The builder object for the aggregate node.</param>
        public void SetColumnOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode:Miberia.T12Data.Sql.Ast.TdCollectColumnOptions
        {
            columnOptions.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a slot to the ColumnOptions member.
        /// </summary>
        public MemberProxy<Miberia.T12Data.Sql.Ast.TdCollectColumnOptions> GetColumnOptionsSlot()
        {
            return CreateMemberProxy(this, (builder) => ref builder.columnOptions);
        }

        protected override Miberia.T12Data.Sql.Ast.TdCollectColumn BuildImpl()
        {
            // With an origin, the node is built by copying, so Column and the copy tracking come
            // from Origin. Without one, TdEmit makes the node, and a missing ColumnOptions shows
            // up as an ArgumentNullException.
            if (Origin != null) return Origin.Copy(columnOptions.GetValue(), CopyTrackerToken);
            try
            {
                return TdEmit.Instance.CollectColumn(columnOptions.GetValue(), Comments);
            }
            catch (System.ArgumentNullException e)
            {
                // Turns the null-argument error into the builder's missing-member error, so
                // callers see which member was never set.
                throw GetMissingMemberException(e);
            }
        }
    }
    #endregion
}
}
