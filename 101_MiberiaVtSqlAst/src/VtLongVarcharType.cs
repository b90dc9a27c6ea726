/*
 * Represents the LONG VARCHAR SQL data type as a syntax-tree node holding the two required keyword
 * tokens Long and Varchar plus an optional size. The validating constructors reject null keywords,
 * while the overload with the extra int, used by the Serializer, skips that check. GetSlot,
 * SlotCount, WriteChildren and CreateObject all rely on the same member order: Long, Varchar,
 * Size. Copy, Replace and the nested Builder produce new nodes through VtEmit, and the Builder
 * lets callers change only Size.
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
public class VtLongVarcharType: SqlDataType
{
    public readonly SqlKeyword Long;
    public readonly SqlKeyword Varchar;
    public readonly Option<SqlDataTypeSize> Size;
    public const string NodeName = "LongVarcharType";
    /// <summary>
    /// Serialization key returned by Serializer.Key to identify this node type.
    /// </summary>
    private const long uniqueKey = 639276723730651739L;

    private static readonly Nil InitToken;

    static VtLongVarcharType()
    {
        // Touching VtLanguageServices.InitToken makes that class finish its static initialization
        // before nodes of this type are built.
        InitToken = VtLanguageServices.InitToken;
    }

    /// <summary>
    /// Returns fixed text whatever format is requested.
    /// </summary>
    public override string GetName(NameFormat format)
    {
        return "LONGVARCHAR";
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal VtLongVarcharType(SqlKeyword @long, SqlKeyword @varchar, Option<SqlDataTypeSize> @size) :
        this(MemberValidation(@long, @varchar) ? @long : default(SqlKeyword), @varchar, @size, 0) 
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @long, SqlKeyword @varchar)
    {
        string s = null;
        // Long is tested first, so when both keywords are null the exception reports "Long".
        if (@long == null) s = "Long"; else
        if (@varchar == null) s = "Varchar"; else
        return true;
        throw new System.ArgumentNullException(s, 
            "VtLongVarcharType must not contain null members.");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected VtLongVarcharType(SqlKeyword @long, SqlKeyword @varchar, Option<SqlDataTypeSize> @size, int __filler) : base(0)
    {
        _ = InitToken;
        this.Long = @long;
        this.Varchar = @varchar;
        this.Size = @size;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal VtLongVarcharType(SqlKeyword @long, SqlKeyword @varchar, Option<SqlDataTypeSize> @size, 
        ref LocationInfo locationInfo) : 
        this(ref locationInfo, MemberValidation(@long, @varchar) ? @long : default(SqlKeyword), @varchar, @size) {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected VtLongVarcharType(ref LocationInfo locationInfo, SqlKeyword @long, SqlKeyword @varchar, Option<SqlDataTypeSize> @size) :
        base(ref locationInfo, false)
    {
        _ = InitToken;
        this.Long = @long;
        this.Varchar = @varchar;
        this.Size = @size;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected VtLongVarcharType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal VtLongVarcharType(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal VtLongVarcharType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected VtLongVarcharType(PlainAtom node) : base(node) { _ = InitToken; }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int  AstType { get { return VtConstants.LongVarcharType; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Long);
            case 1: return slot.Fill(Varchar);
            case 2: return Size.Fill(ref slot);
        }
        throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<VtLongVarcharType, VtLongVarcharType.Builder>
    {
        protected override VtLongVarcharType CreateErrorNode(ref LocationInfo location)
        {
            return new VtLongVarcharType(ref location);
        }
        protected override VtLongVarcharType CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new VtLongVarcharType(text);
        }
        public override Builder CreateBuilder(VtLongVarcharType node)
        {
            return new Builder(node);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<VtLongVarcharType>
    {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(VtLongVarcharType node, SerializerContext ctx)
        {
            // CreateObject reads members back in exactly this order, relying on left-to-right
            // argument evaluation, so reordering either side corrupts deserialized nodes.
            ctx.Write(node.Long);
            ctx.Write(node.Varchar);
            node.Size.Serialize(ctx);
        }

        protected override VtLongVarcharType CreateObject(SerializerContext ctx)
        {
            return new VtLongVarcharType((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(), Option<SqlDataTypeSize>.Read(ctx), 0);
        }
    }

    private static NodeFactory factory;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<VtLongVarcharType, Builder> Factory
    {
        get
        {
            // Builds the factory lazily on first use and returns the same one afterwards.
            return factory ?? (factory = new NodeFactory());
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public VtLongVarcharType Copy(
        System.Nullable<Option<SqlDataTypeSize>> size = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var newNode = VtEmit.Instance.CreateLongVarcharType(Long,Varchar, size != null ? size.Value : Size);
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each member, including both keywords, goes through the replacer before the node is
        // rebuilt.
        return VtEmit.Instance.CreateLongVarcharType(
            ctx.Apply(Long), ctx.Apply(Varchar), ctx.Apply(Size));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return VtLanguageServices.Instance; } }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder: Zenletia.Common.AST.CompoundBuilder<VtLongVarcharType>
    {
        private BaseBuilder.Member<SqlDataTypeSize> size;

        public Builder(VtLongVarcharType origin = null) : base(origin) 
        {
            // Only Size is carried over from the origin, and only when it has a value.
            if (origin != null)
            {
                if (origin.Size.HasValue)
                {
                    this.size.Value = origin.Size.Value ;
                }
            }
        }

        public override int TypeId { get{return VtConstants.LongVarcharType;} }
        
        public SqlDataTypeSize Size 
        { 
            get { return size.Value; }
            set { size.SetValue(value, this); }
        }


        public TBuilder GetSizeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where
            TNode : SqlDataTypeSize
            where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            // Hands out a nested builder for Size whose Build result wins over the stored value in
            // BuildImpl.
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

        protected override VtLongVarcharType BuildImpl()
        {
            // When an origin exists the size is always wrapped with Option.New, so Copy receives a
            // non-null argument and overwrites Size.
            if (this.Origin != null)
            {
                return this.Origin.Copy(size: Option.New((this.size.Builder as IBuilder<SqlDataTypeSize>)?.Build() ?? this.size.Value)
                    , trackerTokenSource: this.CopyTrackerToken); }
            else
            {
                try
                {
                    return VtEmit.Instance.LongVarcharType(
                        (this.size.Builder as IBuilder<SqlDataTypeSize>)?.Build() ?? this.size.Value, this.Comments);
                } catch (ArgumentNullException exn)
                {
                    // A null-argument failure raised while emitting the node is reported as the
                    // base builder's missing-member exception.
                    throw GetMissingMemberException(exn);
                }
            }
        }
    }
}
//********* END OF NODE CLASS
}
