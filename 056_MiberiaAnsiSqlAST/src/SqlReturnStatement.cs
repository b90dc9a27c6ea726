/*
 * Defines a syntax-tree node for a RETURN statement, holding the required RETURN keyword and an
 * optional return value, together with its factory, serializer and builder. The layout matches the
 * index-column node: internal constructors validate the keyword, filler and location constructors
 * store fields, and error constructors carry only location or text. Slots, serialization, Copy and
 * Replace all handle the keyword first and the value second. The keyword is fixed once built: Copy
 * reuses it, and the builder has no member for it. Without an origin, the builder's emit call
 * passes only the value and comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST;

/// <summary>
/// A RETURN directive inside Snowflake Scripting code.
/// 
/// Compatible with <c>RETURN &lt;expression&gt;</c> and bare <c>RETURN</c>.
/// </summary>
[Category("Statement", true, false), GrammarElement("RETURN", true, false)]
public class SqlReturnStatement : SqlStat, ISqlTopLevelStatement, ISqlCodeUnit
{
    /// <summary>
    /// Reports the fixed category "OTHER" for this code unit.
    /// </summary>
    public string CodeUnitCategory => "OTHER";

    public ElementKind GetElementKind() => ElementKind.Return;

    /// <summary>
    /// Occupies slot 0 and is written first by the serializer; the internal constructors reject
    /// null.
    /// </summary>
    public readonly SqlKeyword Return;

    /// <summary>
    /// Gets the return value compound.
    /// </summary>
    public readonly Option<ISqlReturnValue> ReturnValue;

    public const string NodeName = "ReturnStatement";

    private static NodeFactory factory;

    private const long uniqueKey = 639276723485202865L;

    [ExcludeFromCodeCoverage]
    internal SqlReturnStatement(SqlKeyword @return, Option<ISqlReturnValue> returnValue)
        : this(MemberValidation(@return) ? @return : null, returnValue, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @return)
    {
        if (@return is null)
        {
            throw new ArgumentNullException("Return", "SqlReturnStatement must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SqlReturnStatement(SqlKeyword @return, Option<ISqlReturnValue> returnValue, int __filler)
        : base(0)
    {
        Return = @return;
        ReturnValue = returnValue;
    }

    [ExcludeFromCodeCoverage]
    internal SqlReturnStatement(SqlKeyword @return, Option<ISqlReturnValue> returnValue, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(@return) ? @return : null, returnValue)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlReturnStatement(ref LocationInfo locationInfo, SqlKeyword @return, Option<ISqlReturnValue> returnValue)
        : base(ref locationInfo, false)
    {
        Return = @return;
        ReturnValue = returnValue;
    }

    [ExcludeFromCodeCoverage]
    protected SqlReturnStatement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlReturnStatement(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlReturnStatement(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlReturnStatement(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.ReturnStatement;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                // The keyword is cast to Atom, whereas the column name in the index-column node is
                // cast to ICompound.
                return slot.Fill((Atom)Return);
            case 1:
                // Option.Fill covers a bare RETURN with no value.
                return ReturnValue.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlReturnStatement, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    public SqlReturnStatement Copy(Option<ISqlReturnValue>? returnValue = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The Return keyword is always reused from this node; only the value can change. Omitting
        // it keeps the current value, while passing an empty Option removes it.
        var copy = SqlEmit.Instance.CreateReturnStatement(Return, returnValue ?? ReturnValue);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Both the keyword and the value go through the replacer, so unlike Copy, Replace can swap
        // the keyword too.
        return SqlEmit.Instance.CreateReturnStatement(ctx.Apply<SqlKeyword>(Return), ctx.Apply<ISqlReturnValue>(ReturnValue));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlReturnStatement, Builder>
    {
        protected override SqlReturnStatement CreateErrorNode(ref LocationInfo location)
        {
            return new SqlReturnStatement(ref location);
        }

        protected override SqlReturnStatement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlReturnStatement(text);
        }

        public override Builder CreateBuilder(SqlReturnStatement node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlReturnStatement>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SqlReturnStatement node, SerializerContext ctx)
        {
            // The keyword is written before the value, in the same order CreateObject reads them.
            ctx.Write<SqlKeyword>(node.Return);
            node.ReturnValue.Serialize(ctx);
        }

        protected override SqlReturnStatement CreateObject(SerializerContext ctx)
        {
            // The filler constructor skips the keyword check for deserialized nodes.
            return new SqlReturnStatement((SqlKeyword)ctx.Read(), Option<ISqlReturnValue>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlReturnStatement>
    {
        /// <summary>
        /// This is the builder's only member. When there is an origin, the keyword comes from
        /// Origin through Copy; otherwise none is passed to SqlEmit.ReturnStatement.
        /// </summary>
        private BaseBuilder.Member<ISqlReturnValue> returnValue;

        public Builder(SqlReturnStatement origin = null)
            : base(origin)
        {
            // Seeds only when origin has a value; otherwise the member stays unset.
            if (origin is not null && origin.ReturnValue.HasValue)
            {
                returnValue.Value = origin.ReturnValue.Value;
            }
        }

        public override int TypeId => SqlConstants.ReturnStatement;

        public ISqlReturnValue ReturnValue
        {
            get => returnValue.Value;
            // Null is accepted here without throwing, unlike the ColumnName setter of the
            // index-column builder.
            set => returnValue.SetValue(value, this);
        }

        public TBuilder GetReturnValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : class, ISqlReturnValue
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlReturnValue, TNode, TBuilder>(factory, ref returnValue);
        }

        public void SetReturnValueBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : class, ISqlReturnValue
        {
            returnValue.SetBuilder((IAstBuilder<ISqlReturnValue>)builder, this);
        }

        public MemberProxy<ISqlReturnValue> GetReturnValueSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, ISqlReturnValue>(this, static builder => ref builder.returnValue);
        }

        protected override SqlReturnStatement BuildImpl()
        {
            // An attached child builder takes priority and is built now; when none is attached,
            // the ?. yields null and the stored value is used.
            var value = ((IBuilder<ISqlReturnValue>)returnValue.Builder)?.Build() ?? returnValue.Value;
            if (Origin is not null)
            {
                // Option.New always produces a non-null Option?, so Origin's value is replaced by
                // the builder's, never used as a fallback.
                return Origin.Copy(Option.New<ISqlReturnValue>(value), CopyTrackerToken);
            }
            try
            {
                // Passes the builder's Comments along. An ArgumentNullException from the emit call
                // is turned into the missing-member exception.
                return SqlEmit.Instance.ReturnStatement(value, Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
