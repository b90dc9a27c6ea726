/*
 * Represents the DEFAULT option of a regular XML column definition, wrapping one required default
 * clause. As with the column definition node, internal constructors throw on a null clause, while
 * the deserialization and error constructors store it without checking. Every change yields a new
 * node through SqlEmit. The node exposes one child slot and serializes that one child. Its Builder
 * builds either from a nested clause builder or from a stored clause value.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST;

public class SqlXmlRegularColumnDefinitionDefault : SqlXmlRegularColumnDefinitionOption
{
    /// <summary>
    /// defaultClause of <c>SqlXmlRegularColumnDefinitionDefault</c>.
    /// </summary>
    public readonly SqlDefaultClause DefaultClause;

    /// <summary>Node name defined in the BNF.</summary>
    public const string NodeName = "XmlRegularColumnDefinitionDefault";

    /// <summary>
    /// Factory instance created on the first access of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Key returned by this node's Serializer to identify the type.
    /// </summary>
    private const long uniqueKey = 639276723485876531L;

    [ExcludeFromCodeCoverage]
    internal SqlXmlRegularColumnDefinitionDefault(SqlDefaultClause defaultClause) : this(MemberValidation(defaultClause) ? defaultClause : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlDefaultClause defaultClause)
    {
        var mv = 
        defaultClause == null? "DefaultClause" :
        null;
        if (mv!=null)
            throw new System.ArgumentNullException(mv, $"SqlXmlRegularColumnDefinitionDefault must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SqlXmlRegularColumnDefinitionDefault(SqlDefaultClause defaultClause, int __filler) : base(0)
    {
        DefaultClause = defaultClause;
    }

    [ExcludeFromCodeCoverage]
    internal SqlXmlRegularColumnDefinitionDefault(SqlDefaultClause defaultClause, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(defaultClause) ? defaultClause : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlXmlRegularColumnDefinitionDefault(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlDefaultClause defaultClause) : base(ref locationInfo, false)
    {
        DefaultClause = defaultClause;
    }

    [ExcludeFromCodeCoverage]
    protected SqlXmlRegularColumnDefinitionDefault(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlXmlRegularColumnDefinitionDefault(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlXmlRegularColumnDefinitionDefault(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlXmlRegularColumnDefinitionDefault(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return SqlConstants.XmlRegularColumnDefinitionDefault;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        // Only index 0 exists, matching a SlotCount of 1; any other index throws.
        switch (index)
        {
            case 0: return slot.Fill(DefaultClause);
            default: throw new System.ArgumentException("Index out of bounds");
        }

    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 1; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<SqlXmlRegularColumnDefinitionDefault, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public SqlXmlRegularColumnDefinitionDefault Copy(Option<SqlDefaultOption>? defaultOption = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Unlike the column definition node, Copy takes no replacement clause: it copies the
        // existing clause, passing defaultOption and the tracker source on to it, then wraps that
        // copy in a new node.
        var copy = SqlEmit.Instance.CreateXmlRegularColumnDefinitionDefault(DefaultClause.Copy(defaultOption, trackerTokenSource));
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // The replacement node is built from the clause after it passes through ctx.Apply.
        return SqlEmit.Instance.CreateXmlRegularColumnDefinitionDefault(ctx.Apply<SqlDefaultClause>(DefaultClause));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlXmlRegularColumnDefinitionDefault, Builder>
    {
        protected override SqlXmlRegularColumnDefinitionDefault CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new SqlXmlRegularColumnDefinitionDefault(ref location);
        }

        protected override SqlXmlRegularColumnDefinitionDefault CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlXmlRegularColumnDefinitionDefault(text);
        }

        public override Builder CreateBuilder(SqlXmlRegularColumnDefinitionDefault node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlXmlRegularColumnDefinitionDefault>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(SqlXmlRegularColumnDefinitionDefault node, SerializerContext ctx)
        {
            // The single child written here is the one CreateObject reads back and casts to
            // SqlDefaultClause.
            ctx.Write(node.DefaultClause);
        }

        protected override SqlXmlRegularColumnDefinitionDefault CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, so a null clause read back here is not checked.
            return new SqlXmlRegularColumnDefinitionDefault((SqlDefaultClause)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlXmlRegularColumnDefinitionDefault>
    {
        private Member<SqlDefaultClause> defaultClause;

        /// <summary>
        /// Seeds the member from the origin, so a builder that is never edited reproduces that
        /// node's clause.
        /// </summary>
        public Builder(SqlXmlRegularColumnDefinitionDefault origin = null) : base(origin)
        {
            if (origin != null)
            {
                defaultClause.Value = origin.DefaultClause;
            }
        }

        public override int TypeId
        {
            get { return SqlConstants.XmlRegularColumnDefinitionDefault; }
        }

        public SqlDefaultClause DefaultClause
        {
            get
            {
                return this.defaultClause.Value;
            }
            set
            {
                // Null is rejected, so the member can be replaced but not cleared.
                this.defaultClause.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"DefaultClause value can't be null."), this);
            }
        }

        public TBuilder GetDefaultClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDefaultClause where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder(factory, ref defaultClause);
        }

        public void SetDefaultClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDefaultClause
        {
            this.defaultClause.SetBuilder(builder);
        }

        public MemberProxy<SqlDefaultClause> GetDefaultClauseSlot()
        {
            // The lambda returns the member field by reference, so the proxy reads and writes this
            // builder's own slot.
            return CreateMemberProxy(this, (builder) => ref builder.defaultClause);
        }


        protected override SqlXmlRegularColumnDefinitionDefault BuildImpl()
        {
          try
          {
             // A nested clause builder takes precedence over the stored value, which is used only
             // when no builder is set. There is no origin branch, so building always goes through
             // SqlEmit instead of Copy.
             return SqlEmit.Instance.XmlRegularColumnDefinitionDefault(defaultClause.Builder?.Build()??defaultClause.Value);
          }
          catch (System.ArgumentNullException ane)
          {
             // A missing clause comes out as the builder's missing-member exception.
             throw this.GetMissingMemberException(ane);
          }
        }
    }
}
