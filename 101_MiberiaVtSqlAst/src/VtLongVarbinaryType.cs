/*
 * Represents the LONG VARBINARY SQL data type as a syntax-tree node with two required keyword
 * tokens and an optional size. Nodes can be created four ways: through validating constructors,
 * through the unchecked constructor used by deserialization, through error constructors used by
 * the factory, or by rebuilding with Copy, Replace or the nested Builder. GetSlot and the
 * Serializer both walk the members in the same fixed order: Long, Varbinary, Size. The Builder
 * exposes only Size for editing; the keywords come from the origin node or from VtEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
//********* NODE CLASS
public class VtLongVarbinaryType: SqlDataType
{
    public readonly SqlKeyword Long;
    public readonly SqlKeyword Varbinary;
    public readonly Option<SqlDataTypeSize> Size;
    public const string NodeName = "LongVarbinaryType";
    /// <summary>
    /// Key that the Serializer reports to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723730649362L;

    private static readonly Nil InitToken;

    static VtLongVarbinaryType()
    {
        // Reading VtLanguageServices.InitToken here runs that class's static initialization before
        // any node of this type is constructed.
        InitToken = VtLanguageServices.InitToken;
    }

    /// <summary>
    /// Ignores format and always returns the same text.
    /// </summary>
    public override string GetName(NameFormat format)
    {
        return "LONGVARBINARY";
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal VtLongVarbinaryType(SqlKeyword @long, SqlKeyword @varbinary, Option<SqlDataTypeSize> @size) :
        this(MemberValidation(@long, @varbinary) ? @long : default(SqlKeyword), @varbinary, @size, 0) 
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @long, SqlKeyword @varbinary)
    {
        string s = null;
        // Checks Long before Varbinary, so when both are null the exception names only "Long".
        if (@long == null) s = "Long"; else
        if (@varbinary == null) s = "Varbinary"; else
        return true;
        throw new System.ArgumentNullException(s, 
            "VtLongVarbinaryType must not contain null members.");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected VtLongVarbinaryType(SqlKeyword @long, SqlKeyword @varbinary, Option<SqlDataTypeSize> @size, int __filler) : base(0)
    {
        _ = InitToken;
        this.Long = @long;
        this.Varbinary = @varbinary;
        this.Size = @size;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal VtLongVarbinaryType(SqlKeyword @long, SqlKeyword @varbinary, Option<SqlDataTypeSize> @size, 
        ref LocationInfo locationInfo) : 
        this(ref locationInfo, MemberValidation(@long, @varbinary) ? @long : default(SqlKeyword), @varbinary, @size) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected VtLongVarbinaryType(ref LocationInfo locationInfo, SqlKeyword @long, SqlKeyword @varbinary, Option<SqlDataTypeSize> @size) :
        base(ref locationInfo, false)
    {
        _ = InitToken;
        this.Long = @long;
        this.Varbinary = @varbinary;
        this.Size = @size;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected VtLongVarbinaryType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal VtLongVarbinaryType(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

    /// <summary>
    /// Error node that has a location but no members; NodeFactory uses it for parse failures.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal VtLongVarbinaryType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected VtLongVarbinaryType(PlainAtom node) : base(node) { _ = InitToken; }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int  AstType { get { return VtConstants.LongVarbinaryType; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Long);
            case 1: return slot.Fill(Varbinary);
            case 2: return Size.Fill(ref slot);
        }
        throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<VtLongVarbinaryType, VtLongVarbinaryType.Builder>
    {
        protected override VtLongVarbinaryType CreateErrorNode(ref LocationInfo location)
        {
            return new VtLongVarbinaryType(ref location);
        }
        protected override VtLongVarbinaryType CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new VtLongVarbinaryType(text);
        }
        public override Builder CreateBuilder(VtLongVarbinaryType node)
        {
            return new Builder(node);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<VtLongVarbinaryType>
    {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(VtLongVarbinaryType node, SerializerContext ctx)
        {
            // The write order here must match the read order in CreateObject. C# evaluates
            // arguments left to right, so the two ctx.Read calls return Long and then Varbinary.
            ctx.Write(node.Long);
            ctx.Write(node.Varbinary);
            node.Size.Serialize(ctx);
        }

        protected override VtLongVarbinaryType CreateObject(SerializerContext ctx)
        {
            return new VtLongVarbinaryType((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(), Option<SqlDataTypeSize>.Read(ctx), 0);
        }
    }

    private static NodeFactory factory;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<VtLongVarbinaryType, Builder> Factory
    {
        get
        {
            // Creates the factory on first access and reuses it afterwards.
            return factory ?? (factory = new NodeFactory());
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public VtLongVarbinaryType Copy(
        System.Nullable<Option<SqlDataTypeSize>> size = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var newNode = VtEmit.Instance.CreateLongVarbinaryType(Long,Varbinary, size != null ? size.Value : Size);
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Applies the replacer to every member, keywords included, and rebuilds the node through
        // VtEmit.
        return VtEmit.Instance.CreateLongVarbinaryType(
            ctx.Apply(Long), ctx.Apply(Varbinary), ctx.Apply(Size));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return VtLanguageServices.Instance; } }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder: Zenletia.Common.AST.CompoundBuilder<VtLongVarbinaryType>
    {
        private BaseBuilder.Member<SqlDataTypeSize> size;

        public Builder(VtLongVarbinaryType origin = null) : base(origin) 
        {
            // Copies Size from the origin only when it is present; otherwise the member stays
            // unset.
            if (origin != null)
            {
                if (origin.Size.HasValue)
                {
                    this.size.Value = origin.Size.Value ;
                }
            }
        }

        public override int TypeId { get{return VtConstants.LongVarbinaryType;} }
        
        public SqlDataTypeSize Size 
        { 
            get { return size.Value; }
            set { size.SetValue(value, this); }
        }


        public TBuilder GetSizeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where
            TNode : SqlDataTypeSize
            where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            // Returns a nested builder for Size; BuildImpl later prefers its result over the plain
            // stored value.
            return GetBuilder(factory, ref this.size);
        }

        public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize
        {
            size.SetBuilder<TNode>(builder, this);
        }

        public MemberProxy<SqlDataTypeSize> GetSizeSlot()
        {
            return CreateMemberProxy(this, builder => ref builder.size);
        }

        protected override VtLongVarbinaryType BuildImpl()
        {
            // With an origin, Size is always wrapped in Option.New, so Copy never sees a null and
            // always replaces Size.
            if (this.Origin != null)
            {
                return this.Origin.Copy(size: Option.New((this.size.Builder as IBuilder<SqlDataTypeSize>)?.Build() ?? this.size.Value), trackerTokenSource: this.CopyTrackerToken); }
            else
            {
                try
                {
                    return VtEmit.Instance.LongVarbinaryType(
                        (this.size.Builder as IBuilder<SqlDataTypeSize>)?.Build() ?? this.size.Value, this.Comments);
                } catch (ArgumentNullException exn)
                {
                    // Converts a null-argument failure from VtEmit into the base builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exn);
                }
            }
        }
    }
}
//********* END OF NODE CLASS
}
