/*
 * Represents one condition information item in the DB2 syntax tree, with three read-only children:
 * a variable name, an operator and a keyword. Nodes come from the validating internal
 * constructors, from Copy and Replace (both through Db2Emit), or from the nested Builder, while
 * the Serializer rebuilds them through the constructor that skips validation. GetSlot,
 * WriteChildren and CreateObject all use the child order VariableName, Equal, Keyword, so a change
 * to that order must be made in all three. Error nodes made by NodeFactory set no children, so all
 * three stay null.
 */
namespace Miberia.DB2.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

public class Db2ConditionInformationItem : Db2Compound
{
    public readonly SqlName VariableName;
    public readonly SqlOperator Equal;
    public readonly Db2ConditionInformationKeyword Keyword;

    public const string NodeName = "ConditionInformationItem";

    /// <summary>
    /// Created on the first read of Factory and reused for every later read.
    /// </summary>
    private static Db2ConditionInformationItem.NodeFactory factory;

    /// <summary>
    /// Returned as Serializer.Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723740329371L;

    /// <summary>
    /// MemberValidation runs while the constructor-initializer arguments are evaluated, so a null
    /// child throws before any chained constructor runs. The check either returns true or throws,
    /// so the conditional always passes variableName on unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2ConditionInformationItem(SqlName variableName, SqlOperator equal, Db2ConditionInformationKeyword keyword)
        : this(MemberValidation(variableName, equal, keyword) ? variableName : null, equal, keyword, 0)
    {
    }

    /// <summary>
    /// Members are checked in declaration order, so only the first null is reported: with a null
    /// name and a null keyword, the exception names VariableName.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName variableName, SqlOperator equal, Db2ConditionInformationKeyword keyword)
    {
        if (variableName == null)
        {
            throw new ArgumentNullException(nameof(VariableName), $"{nameof(Db2ConditionInformationItem)} must not contain null members.");
        }
        if (equal == null)
        {
            throw new ArgumentNullException(nameof(Equal), $"{nameof(Db2ConditionInformationItem)} must not contain null members.");
        }
        if (keyword == null)
        {
            throw new ArgumentNullException(nameof(Keyword), $"{nameof(Db2ConditionInformationItem)} must not contain null members.");
        }
        
        return true;
    }

    /// <summary>
    /// The int parameter only separates this overload from the validating three-argument one. The
    /// Serializer calls it directly, so deserialized nodes are not null-checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2ConditionInformationItem(SqlName variableName, SqlOperator equal, Db2ConditionInformationKeyword keyword, int __filler)
        : base(0)
    {
        this.VariableName = variableName;
        this.Equal = equal;
        this.Keyword = keyword;
    }

    /// <summary>
    /// Runs the same validation as the plain constructor, but also records the source location and
    /// passes isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2ConditionInformationItem(SqlName variableName, SqlOperator equal, Db2ConditionInformationKeyword keyword, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(variableName, equal, keyword) ? variableName : null, equal, keyword)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2ConditionInformationItem(ref LocationInfo locationInfo, SqlName variableName, SqlOperator equal, Db2ConditionInformationKeyword keyword)
        : base(ref locationInfo, false)
    {
        this.VariableName = variableName;
        this.Equal = equal;
        this.Keyword = keyword;
    }

    /// <summary>
    /// Lets a derived type choose the error flag itself, with no children set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2ConditionInformationItem(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Used by NodeFactory to build an error node from raw text; all three members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2ConditionInformationItem(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Error-node constructor: it passes isError true and sets no children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2ConditionInformationItem(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2ConditionInformationItem(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => Db2Constants.ConditionInformationItem;

    /// <summary>
    /// Indexes 0, 1 and 2 map to VariableName, Equal and Keyword, which matches SlotCount 3; any
    /// other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(VariableName);
            case 1: return slot.Fill(Equal);
            case 2: return slot.Fill(Keyword);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// Gets a node factory that can be used to create new individual nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<Db2ConditionInformationItem, Db2ConditionInformationItem.Builder> Factory => factory ??= new Db2ConditionInformationItem.NodeFactory();

    /// <summary>
    /// A null argument keeps the current value, so Copy cannot clear a member. The keyword enum is
    /// turned back into a node through Db2Emit, and Equal is always carried over unchanged. The new
    /// node and the token source are then passed to TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ConditionInformationItem Copy(SqlName? variableName = null, ConditionInformationKeyword? keyword = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var newNode = Db2Emit.Instance.CreateConditionInformationItem(variableName ?? this.VariableName, this.Equal, keyword is null ? this.Keyword : Db2Emit.Instance.ConditionInformationKeyword(keyword.Value));
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    /// <summary>
    /// Applies the context to each child in slot order and builds a new node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return Db2Emit.Instance.CreateConditionInformationItem(
            ctx.Apply(this.VariableName), ctx.Apply(this.Equal), ctx.Apply(this.Keyword));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2ConditionInformationItem, Db2ConditionInformationItem.Builder>
    {
        protected override Db2ConditionInformationItem CreateErrorNode(ref LocationInfo location)
        {
            return new Db2ConditionInformationItem(ref location);
        }

        protected override Db2ConditionInformationItem CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new Db2ConditionInformationItem(text);
        }

        public override Db2ConditionInformationItem.Builder CreateBuilder(Db2ConditionInformationItem node)
        {
            return new Db2ConditionInformationItem.Builder(node);
        }
    }

    /// <summary>
    /// Provides a serializer for Db2ConditionInformationItem object
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2ConditionInformationItem>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(Db2ConditionInformationItem node, SerializerContext ctx)
        {
            ctx.Write(node.VariableName);
            ctx.Write(node.Equal);
            ctx.Write(node.Keyword);
        }

        /// <summary>
        /// Reads the children in the order WriteChildren wrote them; if the stream order differs, a
        /// cast throws.
        /// </summary>
        protected override Db2ConditionInformationItem CreateObject(SerializerContext ctx)
        {
            return new Db2ConditionInformationItem((SqlName)ctx.Read(), (SqlOperator)ctx.Read(), (Db2ConditionInformationKeyword)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2ConditionInformationItem>
    {
        /// <summary>
        /// Only VariableName and Keyword can be edited. Equal has no member here and reaches the
        /// result only through Origin.Copy.
        /// </summary>
        private Member<SqlName> variableName;
        private ConditionInformationKeyword keyword;

        public Builder(Db2ConditionInformationItem? origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                this.variableName.Value = origin.VariableName;
                // The keyword node's Kind is cast back to the enum, so BuildImpl can pass it to
                // Copy, which rebuilds the node.
                this.keyword = (ConditionInformationKeyword)origin.Keyword.Kind;
            }
        }

		public override int TypeId => Db2Constants.ConditionInformationItem;

        public SqlName VariableName
        {
            get { return variableName.Value; }
            // Null is rejected here, so clearing the name is not possible through this setter.
            set { variableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "VariableName value can't be null."), this); }
        }

        /// <summary>
        /// Gets a new builder for VariableName
        /// </summary>
        public TBuilder GetVariableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder(factory, ref variableName);
        }

        /// <summary>
        /// Sets a new builder for VariableName
        /// </summary>
        public void SetVariableNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            this.variableName.SetBuilder(builder, this);
        }

        public MemberProxy<SqlName> GetVariableNameSlot()
        {
            return CreateMemberProxy(this, static builder => ref builder.variableName);
        }

        public ConditionInformationKeyword Keyword
        {
            get { return keyword; }
            // Marks the builder modified after storing the new keyword.
            set
            {
                var origin = Origin;
                keyword = value;
                SetModified();
            }
        }

        /// <summary>
        /// With an Origin set, the result is a copy that keeps the origin's Equal. Otherwise
        /// Db2Emit builds the node together with the builder's Comments, and a missing member
        /// surfaces through GetMissingMemberException instead of a bare ArgumentNullException.
        /// </summary>
        protected override Db2ConditionInformationItem BuildImpl()
        {
            if (this.Origin != null)
                return this.Origin.Copy(variableName.GetValue(), keyword, CopyTrackerToken);

            try
            {
                return Db2Emit.Instance.ConditionInformationItem(variableName.GetValue(), keyword, Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
