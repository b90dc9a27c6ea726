/*
 * Represents a regular XML column definition in the SQL syntax tree: one required column
 * definition followed by a sequence of option nodes. Internal constructors reject null members
 * before storing them, while the filler constructor used by deserialization and the error
 * constructors skip that check. Tree walking reads the children through GetSlot and SlotCount.
 * Copy, Replace and the nested Builder all produce new nodes through SqlEmit instead of changing
 * the readonly fields. The Serializer writes and reads the two children in the same fixed order.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST;

public class SqlXmlRegularColumnDefinition : SqlXmlColumnElement
{
    /// <summary>
    /// columnDefinition of <c>SqlXmlRegularColumnDefinition</c>.
    /// </summary>
    public readonly SqlColumnDefinition ColumnDefinition;

    /// <summary>
    /// element of <c>SqlXmlRegularColumnDefinition</c>.
    /// </summary>
    public readonly Sequence<SqlXmlRegularColumnDefinitionOption> Element;

    /// <summary>Node name defined in the BNF.</summary>
    public const string NodeName = "XmlRegularColumnDefinition";

    /// <summary>
    /// Shared factory, created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Returned as the Serializer's Key to identify this node type; it differs from the key used by
    /// the Default option node.
    /// </summary>
    private const long uniqueKey = 639276723485875375L;

    [ExcludeFromCodeCoverage]
    internal SqlXmlRegularColumnDefinition(SqlColumnDefinition columnDefinition, Sequence<SqlXmlRegularColumnDefinitionOption> element) : this(MemberValidation(columnDefinition, element) ? columnDefinition : null, element, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlColumnDefinition columnDefinition, Sequence<SqlXmlRegularColumnDefinitionOption> element)
    {
        // Members are checked in declaration order, so when both are null the exception names only
        // ColumnDefinition.
        var mv = 
        columnDefinition == null? "ColumnDefinition" :element == null? "Element" :
        null;
        if (mv!=null)
            throw new System.ArgumentNullException(mv, $"SqlXmlRegularColumnDefinition must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SqlXmlRegularColumnDefinition(SqlColumnDefinition columnDefinition, Sequence<SqlXmlRegularColumnDefinitionOption> element, int __filler) : base(0)
    {
        ColumnDefinition = columnDefinition;
        Element = element;
    }

    [ExcludeFromCodeCoverage]
    internal SqlXmlRegularColumnDefinition(SqlColumnDefinition columnDefinition, Sequence<SqlXmlRegularColumnDefinitionOption> element, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnDefinition, element) ? columnDefinition : null, element)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlXmlRegularColumnDefinition(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlColumnDefinition columnDefinition, Sequence<SqlXmlRegularColumnDefinitionOption> element) : base(ref locationInfo, false)
    {
        ColumnDefinition = columnDefinition;
        Element = element;
    }

    [ExcludeFromCodeCoverage]
    protected SqlXmlRegularColumnDefinition(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlXmlRegularColumnDefinition(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlXmlRegularColumnDefinition(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlXmlRegularColumnDefinition(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return SqlConstants.XmlRegularColumnDefinition;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        // Index 0 is the column definition and index 1 the option sequence, which fills the slot
        // itself; SlotCount reports 2, so any other index throws.
        switch (index)
        {
            case 0: return slot.Fill(ColumnDefinition);
            case 1: return Element.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }

    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 2; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<SqlXmlRegularColumnDefinition, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public SqlXmlRegularColumnDefinition Copy(SqlColumnDefinition columnDefinition = null, Sequence<SqlXmlRegularColumnDefinitionOption> element = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument means keep the current member, so Copy(element: newOptions) keeps
        // ColumnDefinition and swaps only the sequence; a member cannot be cleared to null this
        // way.
        var copy = SqlEmit.Instance.CreateXmlRegularColumnDefinition(columnDefinition ?? ColumnDefinition, element ?? Element);
        // Records the new node against the optional tracker token source once it has been created.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Builds the replacement from both children after passing each one through ctx.Apply.
        return SqlEmit.Instance.CreateXmlRegularColumnDefinition(ctx.Apply<SqlColumnDefinition>(ColumnDefinition), ctx.Apply<SqlXmlRegularColumnDefinitionOption>(Element));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlXmlRegularColumnDefinition, Builder>
    {
        protected override SqlXmlRegularColumnDefinition CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new SqlXmlRegularColumnDefinition(ref location);
        }

        protected override SqlXmlRegularColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlXmlRegularColumnDefinition(text);
        }

        public override Builder CreateBuilder(SqlXmlRegularColumnDefinition node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlXmlRegularColumnDefinition>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(SqlXmlRegularColumnDefinition node, SerializerContext ctx)
        {
            // The write order, column definition first and then the options, must match the read
            // order in CreateObject.
            ctx.Write(node.ColumnDefinition);
            node.Element.Serialize(ctx);
        }

        protected override SqlXmlRegularColumnDefinition CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, so a null read back here is stored without the null
            // check.
            return new SqlXmlRegularColumnDefinition((SqlColumnDefinition)ctx.Read(), Sequence<SqlXmlRegularColumnDefinitionOption>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlXmlRegularColumnDefinition>
    {
        private Member<SqlColumnDefinition> columnDefinition;
        private Sequence<SqlXmlRegularColumnDefinitionOption> element;

        /// <summary>
        /// Starting from an existing node copies its members into the builder, so members that are
        /// never edited carry over into the build.
        /// </summary>
        public Builder(SqlXmlRegularColumnDefinition origin = null) : base(origin)
        {
            if (origin != null)
            {
                columnDefinition.Value = origin.ColumnDefinition;
                element = origin.Element;
            }
        }

        public override int TypeId
        {
            get { return SqlConstants.XmlRegularColumnDefinition; }
        }

        public SqlColumnDefinition ColumnDefinition
        {
            get
            {
                return this.columnDefinition.Value;
            }
            set
            {
                // Null is rejected here, so this setter cannot clear the member.
                this.columnDefinition.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"ColumnDefinition value can't be null."), this);
            }
        }

        public TBuilder GetColumnDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlColumnDefinition where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder(factory, ref columnDefinition);
        }

        public SqlColumnDefinition.Builder GetColumnDefinitionBuilder()
        {
            return this.GetColumnDefinitionBuilder<SqlColumnDefinition, SqlColumnDefinition.Builder>(Miberia.AnsiSql.AST.SqlColumnDefinition.Factory);
        }

        public void SetColumnDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnDefinition
        {
            this.columnDefinition.SetBuilder(builder);
        }

        public MemberProxy<SqlColumnDefinition> GetColumnDefinitionSlot()
        {
            return CreateMemberProxy(this, (builder) => ref builder.columnDefinition);
        }


        private SequenceBuilder<SqlXmlRegularColumnDefinitionOption> elementBuilder;

        public SequenceBuilder<SqlXmlRegularColumnDefinitionOption> ElementBuilder
        {
            // Created lazily from the current sequence and kept until Element is set again.
            get { return elementBuilder ?? (elementBuilder = this.CreateSequenceBuilder(element)); }
        }

        public Sequence<SqlXmlRegularColumnDefinitionOption> Element
        {
            get
            {
                return element;
            }
            set
            {
                // Setting the sequence marks the builder modified and drops any sequence builder,
                // so BuildImpl uses this value instead of earlier builder edits.
                element = value;
                this.SetModified();
                elementBuilder = null;
            }
        }

        protected override SqlXmlRegularColumnDefinition BuildImpl()
        {
          // With an origin the result is a copy, and because Copy treats null as keep, any member
          // left null falls back to the origin's value.
          if(this.Origin!=null) return this.Origin.Copy(columnDefinition.GetValue(), elementBuilder?.Build()??element, CopyTrackerToken);
          try
          {
             return SqlEmit.Instance.XmlRegularColumnDefinition(columnDefinition.GetValue(), elementBuilder?.Build()??element);
          }
          catch (System.ArgumentNullException ane)
          {
             // A null member reported during creation is turned into the builder's missing-member
             // exception.
             throw this.GetMissingMemberException(ane);
          }
        }
    }
}
