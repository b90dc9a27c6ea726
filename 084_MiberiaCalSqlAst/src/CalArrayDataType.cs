/*
 * Models an array data type as an AST node holding an element SqlDataType and an ARRAY keyword.
 * The type reports SqlType.Array, takes its size from the element type and formats its name as the
 * element's name followed by " ARRAY". Internal constructors reject null members before chaining
 * to protected constructors that only store the fields, while the error-node constructors leave
 * both fields null. Serializer, GetSlot, Replace and Copy all handle the two children in the same
 * DataType-then-Array order. Builder rebuilds a node either from an origin through Copy or fresh
 * through CalEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Cal.Sql.Ast;

/// <summary>
/// Represents the dataType child node of a DataType node.
/// </summary>
public class CalArrayDataType : SqlDataType
{
    /// <summary>
    /// Each constructor reads this field with "_ = InitToken", which makes the static initializer
    /// run and so reads CalLanguageServices.InitToken before any instance is set up.
    /// </summary>
    static readonly Nil InitToken = CalLanguageServices.InitToken;

    public const string NodeName = "ArrayDataType";

    /// <summary>
    /// Element type; GetSize and GetName both forward to it, so they require it to be non-null.
    /// </summary>
    public readonly SqlDataType DataType;

    /// <summary>
    /// Keyword token of the node; GetName does not read it and appends the literal " ARRAY"
    /// instead.
    /// </summary>
    public readonly SqlKeyword Array;

    /// <inheritdoc/>
    public override SqlType Value => SqlType.Array;

    /// <inheritdoc/>
    public override ITypeSize GetSize() => DataType.GetSize();

    /// <inheritdoc/>
    public override string GetName(NameFormat format) => $"{DataType.GetName(format)} ARRAY";

    #region IAst

    /// <summary>
    /// MemberValidation either throws or returns true, so the ternary always passes dataType
    /// through unchanged; it lets validation run inside the constructor initializer before the
    /// filler overload stores the fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal CalArrayDataType(SqlDataType dataType, SqlKeyword array) :
        this(MemberValidation(dataType, array) ? dataType : null, array, 0)
    { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlDataType dataType, SqlKeyword array)
    {
        // DataType is tested first, so when both members are null the exception names "DataType".
        var param =
            dataType is null ? "DataType" :
            array is null ? "Array" : null;

        if (param != null)
            throw new ArgumentNullException(param, $"{nameof(CalArrayDataType)} must not contain null members.");

        return true;
    }

    /// <summary>
    /// The unused int only separates this signature from the validating internal one; the
    /// Serializer calls it to rebuild nodes without the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected CalArrayDataType(SqlDataType dataType, SqlKeyword array, int __filler) : base(0)
    {
        _ = InitToken;
        DataType = dataType;
        Array = array;
    }

    /// <summary>
    /// Located variant with the same validation; putting the ref LocationInfo first keeps its
    /// signature apart from the protected overload it chains to.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal CalArrayDataType(SqlDataType dataType, SqlKeyword array, ref LocationInfo locationInfo) :
        this(ref locationInfo, MemberValidation(dataType, array) ? dataType : null, array) { }

    [ExcludeFromCodeCoverage]
    protected CalArrayDataType(ref LocationInfo locationInfo, SqlDataType dataType, SqlKeyword array) :
        base(ref locationInfo, false)
    {
        _ = InitToken;
        DataType = dataType;
        Array = array;
    }

    /// <summary>
    /// Error and text-based constructors set neither DataType nor Array, so code reading those
    /// members must allow null on such nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected CalArrayDataType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal CalArrayDataType(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal CalArrayDataType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected CalArrayDataType(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<CalArrayDataType>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Children are written as DataType, then Array; CreateObject reads them back in that
        /// order, so the two methods must change together.
        /// </summary>
        protected override void WriteChildren(CalArrayDataType node, SerializerContext ctx)
        {
            ctx.Write(node.DataType);
            ctx.Write(node.Array);
        }

        protected override CalArrayDataType CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the first Read yields DataType and the
            // second Array; the filler constructor skips the null validation.
            return new CalArrayDataType((SqlDataType)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => CalConstants.ArrayDataType;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 maps to DataType and 1 to Array, matching SlotCount 2; any other index throws.
        switch (index)
        {
            case 0:
                return slot.Fill(DataType);
            case 1:
                return slot.Fill(Array);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<CalArrayDataType, Builder>
    {
        /// <summary>
        /// Error nodes are built from a location, marked isError true, or from raw text;
        /// CreateBuilder wraps an existing node as its origin.
        /// </summary>
        protected override CalArrayDataType CreateErrorNode(ref LocationInfo location)
        {
            return new CalArrayDataType(ref location);
        }
        protected override CalArrayDataType CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new CalArrayDataType(text);
        }
        public override Builder CreateBuilder(CalArrayDataType node)
        {
            return new Builder(node);
        }
    }

    static NodeFactory factory;

    /// <summary>
    /// The factory is created on first access and cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static new Factory<CalArrayDataType, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    public CalArrayDataType Copy(SqlDataType dataType = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Only DataType can be replaced, and a null argument keeps the current one; Array is
        // always carried over, and TrackCopy links the result to the token source.
        var result = CalEmit.Instance.CreateArrayDataType(dataType ?? this.DataType, this.Array);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    const long uniqueKey = 639276723716841753;

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child goes through ctx.Apply, and the node is rebuilt through CalEmit from the
        // results.
        return CalEmit.Instance.CreateArrayDataType(
            ctx.Apply(this.DataType),
            ctx.Apply(this.Array));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => CalLanguageServices.Instance;

    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<CalArrayDataType>
    {
        public Builder(CalArrayDataType origin = null)
            : base(origin)
        {
            // Only DataType is copied from the origin; the builder has no member for Array.
            if (origin is not null)
            {
                this.dataType.Value = origin.DataType;
            }
        }
        public override int TypeId => CalConstants.ArrayDataType;
        Member<SqlDataType> dataType = default;

        public new SqlDataType DataType
        {
            get => this.dataType.Value;
            set
            {
                // The throw expression rejects null before SetValue is reached, so the member is
                // never set to null through this setter.
                this.dataType.SetValue(value ??
                    throw new ArgumentNullException(nameof(value), $"{nameof(DataType)} value can't be null."), this);
            }
        }

        public new TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlDataType
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref dataType);
        }

        public new void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlDataType
        {
            this.dataType.SetBuilder(builder, this);
            // SetBuilder alone does not flag the change, so SetModified is called after it.
            SetModified();
        }

        public new MemberProxy<SqlDataType> GetDataTypeSlot()
        {
            return BaseBuilder.CreateMemberProxy(this, b => ref b.dataType);
        }

        protected override CalArrayDataType BuildImpl()
        {
            // With an origin, the result is a Copy that keeps the origin's Array and passes
            // CopyTrackerToken; otherwise a new node is emitted from the element type and
            // Comments.
            if (Origin is not null)
            {
                return Origin.Copy(this.dataType.GetValue(), CopyTrackerToken);
            }
            try
            {
                return CalEmit.Instance.ArrayDataType(
                    this.dataType.GetValue(),
                    Comments);
            }
            catch (ArgumentNullException e)
            {
                // An ArgumentNullException raised while building is turned into the builder's
                // missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }
    #endregion
}
