/*
 * Represents an optional AS keyword followed by a literal expression as an immutable syntax node.
 * Nodes come from validated internal constructors, from Copy and Replace (both create through
 * TdEmit), or from the nested Builder, which either copies an origin node or asks TdEmit for a new
 * one. GetSlot and SlotCount expose the two children in a fixed order, and the nested Serializer
 * writes and reads them in that same order. Error nodes come from NodeFactory and hold a location
 * or raw text instead of children.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public class TdAsLiteral : SqlCompound, IT12DataAst
{
    public const string NodeName = "AsLiteral";

    /// <summary>
    /// Empty when the node has no keyword. Copy and the Builder treat it as a yes/no choice and put
    /// in Keyword.Aas for true.
    /// </summary>
    public readonly Option<SqlKeyword> Aas;

    public readonly SqlExpr LiteralValue;

    /// <summary>
    /// The Serializer returns this as its Key, which ties serialized data to this node type.
    /// </summary>
    private const long uniqueKey = 639276723623582814L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr literalValue)
    {
        string? argName =
            literalValue == null? "LiteralValue":
            null;
        if (argName != null)
            throw new System.ArgumentNullException(argName, "TdAsLiteral must not contain null members.");
        return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdAsLiteral(Option<SqlKeyword> aas, SqlExpr literalValue) : this(MemberValidation(literalValue) ? aas : default, literalValue, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdAsLiteral(Option<SqlKeyword> aas, SqlExpr literalValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literalValue) ? aas : default, literalValue) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdAsLiteral(Option<SqlKeyword> aas, SqlExpr literalValue, int __filler)
        : base(0)
    {
        // Reading the static field makes the type's static initializers run, including the read of
        // TdLanguageServices.InitToken, before the node is used.
        var _ = InitToken;
        this.Aas = aas;
        this.LiteralValue = literalValue;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdAsLiteral(ref LocationInfo locationInfo, Option<SqlKeyword> aas, SqlExpr literalValue)
        : base(ref locationInfo, false)
    {
        var _ = InitToken;
        this.Aas = aas;
        this.LiteralValue = literalValue;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdAsLiteral(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        var _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdAsLiteral(Sequence<PlainAtom> text)
        : base(text)
    {
        var _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdAsLiteral(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        var _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdAsLiteral(PlainAtom node) : base(node)
    {
        var _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.AsLiteral;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is Aas, filled by the Option itself, and slot 1 is LiteralValue. Any other index
        // throws, and SlotCount must stay 2 to match.
        return
            index == 0? this.Aas.Fill(ref slot):
            index == 1? slot.Fill(this.LiteralValue):
            throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    private static NodeFactory? factory = null;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdAsLiteral, TdAsLiteral.Builder> Factory => factory ??= new NodeFactory();

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdAsLiteral Copy(
        bool? aas = default,
        SqlExpr? literalValue = default,
        Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = default)
    {
        // aas has three states: null keeps this node's keyword, true puts in Keyword.Aas, and
        // false leaves it out. For example, Copy(aas: false) on a node with AS yields the same
        // literal without it. A null literalValue keeps the current one, so Copy cannot clear it.
        TdAsLiteral result = TdEmit.Instance.CreateAsLiteral(aas.HasValue? (aas.Value? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas: Option<SqlKeyword>.Empty): this.Aas, literalValue ?? this.LiteralValue);

        this.TrackCopy(result, trackerTokenSource);

        return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Runs the replacer context over each child, the keyword option included, and builds a
        // fresh node from the results.
        return TdEmit.Instance.CreateAsLiteral(ctx.Apply(this.Aas), ctx.Apply(this.LiteralValue));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    private static readonly Nil InitToken = TdLanguageServices.InitToken;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdAsLiteral, TdAsLiteral.Builder>
    {
        protected override TdAsLiteral CreateErrorNode(ref LocationInfo location)
        {
            return new TdAsLiteral(ref location);
        }

        protected override TdAsLiteral CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdAsLiteral(text);
        }

        public override Builder CreateBuilder(TdAsLiteral node)
        {
            return new Builder(node);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdAsLiteral>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdAsLiteral node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Writes Aas before LiteralValue. CreateObject reads them back in the same order, so
            // the two methods must change together.
            node.Aas.Serialize(ctx);
            ctx.Write(node.LiteralValue);
        }

        protected override TdAsLiteral CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Uses the unvalidated constructor, so no null check applies to the LiteralValue that
            // was read.
            return new TdAsLiteral(Option<SqlKeyword>.Read(ctx), (SqlExpr)ctx.Read(), 0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdAsLiteral>
    {
        public Builder(TdAsLiteral? origin = null) : base(origin)
        {
            if (origin != null)
            {
                // aas stays null unless the origin has the keyword. An untouched builder therefore
                // passes null to Copy, which keeps the origin's Aas as it was.
                if (origin.Aas.HasValue)
                    this.aas = origin.Aas.HasValue;
                this.literalValue.Value = origin.LiteralValue;
            }
        }

        public override int TypeId => TdConstants.AsLiteral;

        public bool? Aas
        {
            get { return this.aas; }
            set { this.aas = value; this.SetModified(); }
        }
        private bool? aas;

        public SqlExpr LiteralValue
        {
            get { return this.literalValue.Value; }
            // A null value is rejected here, at set time, rather than when building.
            set { this.literalValue.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "LiteralValue value can't be null."), this); }
        }
        public TBuilder GetLiteralValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref this.literalValue);

        public void SetLiteralValueBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
            => this.literalValue.SetBuilder(builder, this);

        public MemberProxy<SqlExpr> GetLiteralValueSlot()
            => CreateMemberProxy(this, static builder => ref builder.literalValue);
        /// <summary>
        /// Holds either a node value or a nested builder set through SetLiteralValueBuilder;
        /// BuildImpl reads it with GetValue.
        /// </summary>
        private Member<SqlExpr> literalValue;

        protected override TdAsLiteral BuildImpl()
        {
            // With an origin, the result is a copy. A null aas keeps the origin's keyword, and the
            // literal comes from the member, which the constructor preset to the origin's value.
            if (this.Origin != null)
                return this.Origin.Copy(this.aas, this.literalValue.GetValue(), this.CopyTrackerToken);

            try
            {
                // Without an origin, an ArgumentNullException thrown during creation is rethrown
                // as the builder's missing-member exception.
                return TdEmit.Instance.AsLiteral(this.literalValue.GetValue(), this.aas, this.Comments);
            }
            catch (System.ArgumentNullException e)
            {
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
