/*
 * Represents a type reference node made of a name, a percent punctuator and a keyword, and renders
 * it as text through GetTypeName by joining the three parts. It follows the same pattern as the
 * other node types: internal constructors validate that no child is null, protected ones assign
 * the readonly fields, and error or text constructors leave them unset. GetSlot exposes the
 * children in the order Name, Percent, Keyword, which the Serializer also uses for writing and
 * reading. Copy and Replace build new nodes through HvEmit, and the nested Builder edits the name
 * and keyword but never the percent token.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Hv.Sql.Ast;

[Category("Statement")]
[GrammarElement("RECORD VARIABLE DECLARATION")]
public class HvTypeAttributeAccess : SqlTypeAttribute
{
    /// <summary>
    /// Set only by the two non-error constructors; error and text nodes keep all three null.
    /// </summary>
    public readonly SqlName Name;
    public readonly SqlPunctuator Percent;
    public readonly HvRowTypeTypeKeyword Keyword;
    public const string NodeName = "TypeAttributeAccess";
    private static readonly Nil InitToken;
    private static NodeFactory factory;
    private const long uniqueKey = 639276723729510139L;

    public override string GetTypeName()
    {
        // Concatenates with no separators; for example, a name rendering "a.b", a Percent text of
        // "%" and a Keyword text of "K" give "a.b%K". It dereferences all three fields, so it
        // expects a non-error node.
        return Name.GetName(NameFormat.Simple | NameFormat.Qualified) + Percent.Text + Keyword.Text;
    }

    [ExcludeFromCodeCoverage]
    internal HvTypeAttributeAccess(SqlName name, SqlPunctuator percent, HvRowTypeTypeKeyword keyword)
        : this(MemberValidation(name, percent, keyword) ? name : null, percent, keyword, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName name, SqlPunctuator percent, HvRowTypeTypeKeyword keyword)
    {
        // Reports the first null member in the order Name, Percent, Keyword; if both Percent and
        // Keyword are null, only "Percent" is named.
        string missing = name is null ? "Name" : percent is null ? "Percent" : keyword is null ? "Keyword" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "HvTypeAttributeAccess must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unused int only separates this overload from the validating one; Serializer.CreateObject
    /// uses it, so deserialized nodes skip the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvTypeAttributeAccess(SqlName name, SqlPunctuator percent, HvRowTypeTypeKeyword keyword, int __filler) : base(0)
    {
        _ = InitToken;
        Name = name;
        Percent = percent;
        Keyword = keyword;
    }

    [ExcludeFromCodeCoverage]
    internal HvTypeAttributeAccess(SqlName name, SqlPunctuator percent, HvRowTypeTypeKeyword keyword, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(name, percent, keyword) ? name : null, percent, keyword)
    {
    }

    [ExcludeFromCodeCoverage]
    protected HvTypeAttributeAccess(ref LocationInfo locationInfo, SqlName name, SqlPunctuator percent, HvRowTypeTypeKeyword keyword)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        Name = name;
        Percent = percent;
        Keyword = keyword;
    }

    /// <summary>
    /// Error constructors; the one taking only a location passes isError as true to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvTypeAttributeAccess(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal HvTypeAttributeAccess(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal HvTypeAttributeAccess(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected HvTypeAttributeAccess(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => HvConstants.TypeAttributeAccess;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // The slot order must stay consistent with SlotCount of 3 and with the Serializer's write
        // order.
        switch (index)
        {
            case 0:
                return slot.Fill(Name);
            case 1:
                return slot.Fill(Percent);
            case 2:
                return slot.Fill(Keyword);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// Created on first access and then cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<HvTypeAttributeAccess, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    public HvTypeAttributeAccess Copy(SqlName name = null, HvRowTypeTypeKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Percent is always taken from this node; a null name or keyword argument keeps the
        // current one.
        HvTypeAttributeAccess copy = HvEmit.Instance.CreateTypeAttributeAccess(name ?? Name, Percent, keyword ?? Keyword);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every child, including Percent, goes through ctx.Apply, so unlike Copy a replacer can
        // swap the punctuator.
        return HvEmit.Instance.CreateTypeAttributeAccess(ctx.Apply<SqlName>(Name), ctx.Apply<SqlPunctuator>(Percent), ctx.Apply<HvRowTypeTypeKeyword>(Keyword));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => HvLanguageServices.Instance;

    static HvTypeAttributeAccess()
    {
        // Reads HvLanguageServices.InitToken, so first use of this type also triggers that class's
        // type initialization.
        InitToken = HvLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<HvTypeAttributeAccess, Builder>
    {
        protected override HvTypeAttributeAccess CreateErrorNode(ref LocationInfo location)
        {
            return new HvTypeAttributeAccess(ref location);
        }

        protected override HvTypeAttributeAccess CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new HvTypeAttributeAccess(text);
        }

        public override Builder CreateBuilder(HvTypeAttributeAccess node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<HvTypeAttributeAccess>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(HvTypeAttributeAccess node, SerializerContext ctx)
        {
            // Write order must match the left-to-right Read calls in CreateObject.
            ctx.Write<SqlName>(node.Name);
            ctx.Write<SqlPunctuator>(node.Percent);
            ctx.Write<HvRowTypeTypeKeyword>(node.Keyword);
        }

        protected override HvTypeAttributeAccess CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the three Read calls consume the children
            // in the order WriteChildren wrote them.
            return new HvTypeAttributeAccess((SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (HvRowTypeTypeKeyword)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<HvTypeAttributeAccess>
    {
        /// <summary>
        /// The name is a Member so it can hold a nested builder through GetNameBuilder or
        /// SetNameBuilder; the keyword is a plain field, and the builder holds no percent token.
        /// </summary>
        private BaseBuilder.Member<SqlName> name;
        private HvRowTypeTypeKeyword keyword;

        public Builder(HvTypeAttributeAccess origin = null) : base(origin)
        {
            if (origin is not null)
            {
                name.Value = origin.Name;
                keyword = origin.Keyword;
            }
        }

        public override int TypeId => HvConstants.TypeAttributeAccess;

        public SqlName Name
        {
            get => name.Value;
            set => name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
        }

        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
        }

        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            name.SetBuilder((IAstBuilder<SqlName>)builder, this);
        }

        public MemberProxy<SqlName> GetNameSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
        }

        public HvRowTypeTypeKeyword Keyword
        {
            get => keyword;
            set
            {
                // Null is rejected only when there is no origin; with an origin a null keyword is
                // allowed because Copy then falls back to the origin's Keyword.
                if (Origin is null && value is null)
                {
                    throw new ArgumentNullException("value", "Keyword value can't be null.");
                }
                keyword = value;
                // The keyword is a plain field rather than a Member, so the builder must be
                // flagged as modified explicitly here.
                SetModified();
            }
        }

        protected override HvTypeAttributeAccess BuildImpl()
        {
            if (Origin is not null)
            {
                // A null keyword here keeps the origin's keyword, and the origin's Percent is
                // always kept.
                return Origin.Copy(name.GetValue(), keyword, CopyTrackerToken);
            }
            try
            {
                // No percent token is passed here, only the name, the keyword and Comments; a
                // keyword never set stays null, and any ArgumentNullException is rethrown as the
                // missing-member exception.
                return HvEmit.Instance.TypeAttributeAccess(name.GetValue(), keyword, Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
