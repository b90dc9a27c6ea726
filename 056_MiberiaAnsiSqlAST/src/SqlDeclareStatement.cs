/*
 * Represents a DECLARE statement as an immutable syntax node with an optional DECLARE keyword and
 * an optional body, shown to tree walkers as two slots: the keyword first, then the body. Copy and
 * Replace both make new instances through SqlEmit.Instance, and NodeFactory supplies error nodes
 * and Builders. The nested Serializer writes the keyword and then the body, and reads them back in
 * that same order. The Builder either copies an existing node through Copy or, when it has no
 * origin, asks SqlEmit to create a new statement.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST;

[Category("Statement")]
[GrammarElement("DECLARE")]
public partial class SqlDeclareStatement : SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement, ISqlCodeUnit, ISqlReferencingElement, ISqlNamedElement
{
    public readonly Option<SqlKeyword> Declare;
    public readonly Option<SqlDeclareStatementBody> Value;

    public const string NodeName = "DeclareStatement";

    /// <summary>
    /// Null until the Factory property is first read; that read creates the NodeFactory and caches
    /// it here.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723485571304L;

    public string CodeUnitCategory => "SESSION / BATCH CONTROL";

    public ElementKind GetElementKind() => ElementKind.Declare;

    /// <summary>
    /// Chains to the filler constructor, so the node is built without location information.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlDeclareStatement(Option<SqlKeyword> declare, Option<SqlDeclareStatementBody> value) : this(declare, value, 0) { }

    [ExcludeFromCodeCoverage]
    internal SqlDeclareStatement(Option<SqlKeyword> declare, Option<SqlDeclareStatementBody> value, ref LocationInfo locationInfo) : this(ref locationInfo, declare, value) { }

    /// <summary>
    /// The unused int only makes this signature differ from the other overloads. base(0) is called
    /// with no location, and both members are stored as given, whether empty or not.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDeclareStatement(Option<SqlKeyword> declare, Option<SqlDeclareStatementBody> value, int __filler) : base(0)
    {
        Declare = declare;
        Value = value;
    }

    /// <summary>
    /// Like the filler constructor, but it records the source location and passes isError as false,
    /// which marks a well-formed node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDeclareStatement(ref LocationInfo locationInfo, Option<SqlKeyword> declare, Option<SqlDeclareStatementBody> value) : base(ref locationInfo, false)
    {
        Declare = declare;
        Value = value;
    }

    /// <summary>
    /// Error-node constructor: Declare and Value stay at their default values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDeclareStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlDeclareStatement(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// NodeFactory uses this constructor and the text-based one to build error nodes; base receives
    /// isError = true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlDeclareStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlDeclareStatement(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.DeclareStatement;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // The slot order is fixed: 0 is the keyword and 1 is the body, matching SlotCount of 2 and
        // the serializer's write order; any other index throws.
        if (index == 0)
        {
            return Declare.Fill(ref slot);
        }
        if (index == 1)
        {
            return Value.Fill(ref slot);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlDeclareStatement, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    public SqlDeclareStatement Copy(bool? declare = default, Option<SqlDeclareStatementBody>? value = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // declare has three states: null keeps the current keyword, true inserts a new DECLARE
        // keyword, and false empties it. For value, null keeps Value, while an empty Option passed
        // explicitly clears the body.
        SqlDeclareStatement copy = SqlEmit.Instance.CreateDeclareStatement(
            declare.HasValue
                ? (declare.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Declare : (Option<SqlKeyword>)Option.Empty)
                : Declare,
            value.HasValue ? value.Value : Value);
        // Links the copy to this node through the tracker token source, which defaults to null.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Runs the replacer over each child and rebuilds the statement from the results, in slot
        // order.
        return SqlEmit.Instance.CreateDeclareStatement(ctx.Apply<SqlKeyword>(Declare), ctx.Apply<SqlDeclareStatementBody>(Value));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlDeclareStatement, Builder>
    {
        protected override SqlDeclareStatement CreateErrorNode(ref LocationInfo location)
        {
            return new SqlDeclareStatement(ref location);
        }

        protected override SqlDeclareStatement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlDeclareStatement(text);
        }

        public override Builder CreateBuilder(SqlDeclareStatement node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlDeclareStatement>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SqlDeclareStatement node, SerializerContext ctx)
        {
            // This write order must match the read order in CreateObject: keyword first, then
            // body.
            node.Declare.Serialize(ctx);
            node.Value.Serialize(ctx);
        }

        protected override SqlDeclareStatement CreateObject(SerializerContext ctx)
        {
            // Goes through the filler constructor, so the deserialized node carries no location
            // information.
            return new SqlDeclareStatement(Option<SqlKeyword>.Read(ctx), Option<SqlDeclareStatementBody>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlDeclareStatement>
    {
        /// <summary>
        /// Mirrors whether the keyword is present. It stays null when the origin has no keyword,
        /// and a null value makes Copy keep the origin's empty keyword.
        /// </summary>
        private bool? declare;
        private BaseBuilder.Member<SqlDeclareStatementBody> value;

        public Builder(SqlDeclareStatement origin = null) : base(origin)
        {
            if (origin is not null)
            {
                if (origin.Declare.HasValue)
                {
                    // HasValue is true inside this branch, so declare becomes true.
                    declare = origin.Declare.HasValue;
                }
                // An empty body in the origin leaves this member unset.
                if (origin.Value.HasValue)
                {
                    value.Value = origin.Value.Value;
                }
            }
        }

        public override int TypeId => SqlConstants.DeclareStatement;

        public bool? Declare
        {
            get => declare;
            set
            {
                declare = value;
                SetModified();
            }
        }

        public SqlDeclareStatementBody Value
        {
            get => value.Value;
            set => this.value.SetValue(value, this);
        }

        public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlDeclareStatementBody
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDeclareStatementBody, TNode, TBuilder>(factory, ref value);
        }

        public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDeclareStatementBody
        {
            value.SetBuilder((IAstBuilder<SqlDeclareStatementBody>)builder, this);
        }

        public MemberProxy<SqlDeclareStatementBody> GetValueSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SqlDeclareStatementBody>(this, builder => ref builder.value);
        }

        protected override SqlDeclareStatement BuildImpl()
        {
            if (Origin is not null)
            {
                // With an origin, a pending body builder takes priority over a directly set body.
                // declare is passed unchanged, so null keeps the origin's keyword state. Example:
                // the origin has a keyword and the Builder's Declare is set to false, so the
                // result is a copy without the keyword.
                return Origin.Copy(declare, Option.New<SqlDeclareStatementBody>(((IBuilder<SqlDeclareStatementBody>)value.Builder)?.Build() ?? value.Value), CopyTrackerToken);
            }
            try
            {
                // Without an origin, an ArgumentNullException from SqlEmit is rethrown as the
                // builder's missing-member exception; the builder's Comments are attached to the
                // new node.
                return SqlEmit.Instance.DeclareStatement(declare, ((IBuilder<SqlDeclareStatementBody>)value.Builder)?.Build() ?? value.Value, Comments);
            }
            catch (ArgumentNullException exception)
            {
                throw GetMissingMemberException(exception);
            }
        }
    }
}
