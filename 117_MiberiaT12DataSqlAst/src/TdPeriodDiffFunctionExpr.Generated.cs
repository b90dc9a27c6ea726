/*
 * Syntax-tree node for a binary expression that joins two SqlExpr operands with a
 * TdRdiffLdiffKeyword, ranked at additive precedence. The internal constructors reject null
 * members through MemberValidation and then delegate to the protected ones; the serializer's read
 * path and the error-node constructors do no such check. Children keep a fixed order of left,
 * keyword, right, and GetSlot, the serializer and Replace all follow it. Builder gathers the three
 * members and produces a node either by copying its origin or through TdEmit, and Copy gives a new
 * node with only the chosen members swapped.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
namespace Miberia.T12Data.Sql.Ast;
[Category("Operator", true, false)]
public class TdPeriodDiffFunctionExpr : AnsiSql.AST.SqlExpr, IT12DataAst, IAst, IVisitable<IAst>, ILocatable, IDynamicGrammarElement
{
    public readonly AnsiSql.AST.SqlExpr LeftPeriodVariableExpr;
    public readonly TdRdiffLdiffKeyword Keyword;
    public readonly AnsiSql.AST.SqlExpr RightPeriodVariableExpr;

    /// <summary>
    /// The grammar element is the keyword's own text upper-cased, so every spelling of the keyword
    /// maps to one element; elementsContext is not consulted.
    /// </summary>
    public string GetGrammarElement(IElementsContext elementsContext)
    {

        return Keyword.Keyword.Text.ToUpperInvariant();
    }
    protected override AnsiSql.AST.Precedence Precedence => Precedence.Additive;
    [ExcludeFromCodeCoverage]
    internal TdPeriodDiffFunctionExpr(AnsiSql.AST.SqlExpr leftPeriodVariableExpr, TdRdiffLdiffKeyword keyword, AnsiSql.AST.SqlExpr rightPeriodVariableExpr) : this(MemberValidation(leftPeriodVariableExpr, keyword, rightPeriodVariableExpr) ? leftPeriodVariableExpr : default, keyword, rightPeriodVariableExpr, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(AnsiSql.AST.SqlExpr leftPeriodVariableExpr, TdRdiffLdiffKeyword keyword, AnsiSql.AST.SqlExpr rightPeriodVariableExpr)
    {
        {
            // Members are checked left to right and only the first null is named: with both
            // Keyword and RightPeriodVariableExpr null, s is "Keyword".
            string s = leftPeriodVariableExpr == null ? "LeftPeriodVariableExpr" : keyword == null ? "Keyword" : rightPeriodVariableExpr == null ? "RightPeriodVariableExpr" : null;
            if(s != null)
            {
                throw new System.ArgumentNullException(s, "TdPeriodDiffFunctionExpr must not contain null members.");
            }
        }
        return true;
    }

    /// <summary>
    /// Assigns the members without any null check; the int is never read and only separates this
    /// overload from the internal one taking the same three members. Serializer.CreateObject relies
    /// on it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdPeriodDiffFunctionExpr(AnsiSql.AST.SqlExpr leftPeriodVariableExpr, TdRdiffLdiffKeyword keyword, AnsiSql.AST.SqlExpr rightPeriodVariableExpr, System.Int32 __filler) : base(0)
    {
        // Reading InitToken ties construction to the static constructor, which reads
        // TdLanguageServices.InitToken and so brings that type's static setup in first.
        _ = InitToken;
        LeftPeriodVariableExpr = leftPeriodVariableExpr;
        Keyword = keyword;
        RightPeriodVariableExpr = rightPeriodVariableExpr;
    }

    [ExcludeFromCodeCoverage]
    internal TdPeriodDiffFunctionExpr(AnsiSql.AST.SqlExpr leftPeriodVariableExpr, TdRdiffLdiffKeyword keyword, AnsiSql.AST.SqlExpr rightPeriodVariableExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(leftPeriodVariableExpr, keyword, rightPeriodVariableExpr) ? leftPeriodVariableExpr : default, keyword, rightPeriodVariableExpr)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdPeriodDiffFunctionExpr(ref LocationInfo locationInfo, AnsiSql.AST.SqlExpr leftPeriodVariableExpr, TdRdiffLdiffKeyword keyword, AnsiSql.AST.SqlExpr rightPeriodVariableExpr) : base(ref locationInfo, false)
    {
        _ = InitToken;
        LeftPeriodVariableExpr = leftPeriodVariableExpr;
        Keyword = keyword;
        RightPeriodVariableExpr = rightPeriodVariableExpr;
    }

    /// <summary>
    /// These constructors leave all three members null; NodeFactory uses the located and text forms
    /// to make error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdPeriodDiffFunctionExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdPeriodDiffFunctionExpr(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdPeriodDiffFunctionExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdPeriodDiffFunctionExpr(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.PeriodDiffFunctionExpr;
    [ExcludeFromCodeCoverage]
    protected override System.Int32 GetSlot(System.Int32 index, ref Slot slot)
    {
        // Slot 0 is the left operand, 1 the keyword and 2 the right operand, matching SlotCount of
        // 3 and the serializer's write order; index 3 or a negative index throws.
        switch(index)
        {
            case 0:
            {
                return slot.Fill(LeftPeriodVariableExpr);
            }
            case 1:
            {
                return slot.Fill(Keyword);
            }
            case 2:
            {
                return slot.Fill(RightPeriodVariableExpr);
            }
        }
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdPeriodDiffFunctionExpr, Builder>
    {
        protected override TdPeriodDiffFunctionExpr CreateErrorNode(ref LocationInfo location)
        {
            return new TdPeriodDiffFunctionExpr(ref location);
        }

        protected override TdPeriodDiffFunctionExpr CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdPeriodDiffFunctionExpr(text);
        }

        public override Builder CreateBuilder(TdPeriodDiffFunctionExpr node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdPeriodDiffFunctionExpr>
    {
        public override long Key => uniqueKey;
        /// <summary>
        /// Children are written in the order CreateObject reads them back; changing one order
        /// without the other binds each read value to the wrong member or fails its cast.
        /// </summary>
        protected override void WriteChildren(TdPeriodDiffFunctionExpr node, SerializerContext ctx)
        {
            ctx.Write(node.LeftPeriodVariableExpr);
            ctx.Write(node.Keyword);
            ctx.Write(node.RightPeriodVariableExpr);
        }

        protected override TdPeriodDiffFunctionExpr CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the three Read calls take the values in
            // written order; the filler constructor skips the null check.
            return new TdPeriodDiffFunctionExpr(((AnsiSql.AST.SqlExpr)ctx.Read()), ((TdRdiffLdiffKeyword)ctx.Read()), ((AnsiSql.AST.SqlExpr)ctx.Read()), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdPeriodDiffFunctionExpr>
    {
        private BaseBuilder.Member<AnsiSql.AST.SqlExpr> leftPeriodVariableExpr;
        private BaseBuilder.Member<TdRdiffLdiffKeyword> keyword;
        private BaseBuilder.Member<AnsiSql.AST.SqlExpr> rightPeriodVariableExpr;

        /// <summary>
        /// An origin's members seed the builder, so only members set afterwards differ from the
        /// origin in the built node.
        /// </summary>
        public Builder(TdPeriodDiffFunctionExpr origin = null) : base(origin)
        {
            if (origin != null)
            {
                leftPeriodVariableExpr.Value = origin.LeftPeriodVariableExpr;
                keyword.Value = origin.Keyword;
                rightPeriodVariableExpr.Value = origin.RightPeriodVariableExpr;
            }
        }

        public override int TypeId => TdConstants.PeriodDiffFunctionExpr;
        public AnsiSql.AST.SqlExpr LeftPeriodVariableExpr
        {
            get => leftPeriodVariableExpr.Value;
            set
            {
                // Null is rejected at assignment rather than at build time; the Keyword and
                // RightPeriodVariableExpr setters follow the same rule.
                leftPeriodVariableExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "LeftPeriodVariableExpr value can't be null."), this);
            }
        }
        /// <summary>
        /// Works on the same leftPeriodVariableExpr storage as the property, through a builder
        /// obtained from factory.
        /// </summary>
        public TBuilder GetLeftPeriodVariableExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => GetBuilder(factory, ref leftPeriodVariableExpr);

        public void SetLeftPeriodVariableExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
        => leftPeriodVariableExpr.SetBuilder(builder, this);
        public MemberProxy<AnsiSql.AST.SqlExpr> GetLeftPeriodVariableExprSlot()
        {
            // The static lambda returns a ref to the field, giving the proxy access to the field
            // itself.
            return CreateMemberProxy(this, static (builder) => ref builder.leftPeriodVariableExpr);
        }
        public TdRdiffLdiffKeyword Keyword
        {
            get => keyword.Value;
            set
            {
                keyword.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Keyword value can't be null."), this);
            }
        }
        public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TdRdiffLdiffKeyword where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => GetBuilder(factory, ref keyword);

        public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdRdiffLdiffKeyword
        => keyword.SetBuilder(builder, this);
        public MemberProxy<TdRdiffLdiffKeyword> GetKeywordSlot()
        {
            return CreateMemberProxy(this, static (builder) => ref builder.keyword);
        }
        public AnsiSql.AST.SqlExpr RightPeriodVariableExpr
        {
            get => rightPeriodVariableExpr.Value;
            set
            {
                rightPeriodVariableExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "RightPeriodVariableExpr value can't be null."), this);
            }
        }
        public TBuilder GetRightPeriodVariableExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => GetBuilder(factory, ref rightPeriodVariableExpr);

        public void SetRightPeriodVariableExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
        => rightPeriodVariableExpr.SetBuilder(builder, this);
        public MemberProxy<AnsiSql.AST.SqlExpr> GetRightPeriodVariableExprSlot()
        {
            return CreateMemberProxy(this, static (builder) => ref builder.rightPeriodVariableExpr);
        }
        /// <summary>
        /// With an origin, values go to Origin.Copy, whose null-coalescing keeps the origin's
        /// member for any value that is null. Without one, TdEmit builds a new node, and its
        /// ArgumentNullException for a missing member is rethrown as a missing-member error.
        /// </summary>
        protected override TdPeriodDiffFunctionExpr BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(leftPeriodVariableExpr.GetValue(), keyword.GetValue(), rightPeriodVariableExpr.GetValue(), CopyTrackerToken);
            }
            try
            {
                return TdEmit.Instance.PeriodDiffFunctionExpr(leftPeriodVariableExpr.GetValue(), keyword.GetValue(), rightPeriodVariableExpr.GetValue());
            }
            catch(System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

    [ExcludeFromCodeCoverage]
    public static new Factory<TdPeriodDiffFunctionExpr, Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    public TdPeriodDiffFunctionExpr Copy(AnsiSql.AST.SqlExpr leftPeriodVariableExpr = null, TdRdiffLdiffKeyword keyword = null, AnsiSql.AST.SqlExpr rightPeriodVariableExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Each null argument keeps the current member: Copy(keyword: k) yields a node with the
        // same two operands and k as its keyword.
        var node = TdEmit.Instance.CreatePeriodDiffFunctionExpr(leftPeriodVariableExpr ?? LeftPeriodVariableExpr, keyword ?? Keyword, rightPeriodVariableExpr ?? RightPeriodVariableExpr);
        // The new node is recorded against this one through trackerTokenSource, which defaults to
        // null.
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child goes through ctx.Apply in slot order, and a new node is built from the
        // results every time, even if no child changed.
        return TdEmit.Instance.CreatePeriodDiffFunctionExpr(ctx.Apply(LeftPeriodVariableExpr), ctx.Apply(Keyword), ctx.Apply(RightPeriodVariableExpr));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;
    static readonly Nil InitToken;
    static TdPeriodDiffFunctionExpr() => InitToken = TdLanguageServices.InitToken;
    public const string NodeName = "PeriodDiffFunctionExpr";
    private static NodeFactory factory;
    // Unique serialization key
    private const long uniqueKey = 639276723624233238L;
}
