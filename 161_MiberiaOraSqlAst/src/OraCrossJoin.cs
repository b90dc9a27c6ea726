/*
 * Models an Oracle CROSS JOIN node that extends the ANSI SqlCrossJoin with three optional
 * keywords: NATURAL before CROSS, and NATURAL and INNER after it. The node exposes its children as
 * six ordered slots. That same order is used by GetSlot, Replace, the serializer and the public
 * constructors, so all four must change together. New nodes come from OraEmit, either directly,
 * through Copy, or through the mutable Builder, which turns a missing required member into a
 * missing-member error. Nodes are immutable; every change yields a new node via Copy, Replace or
 * Builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using MiberiaAST = Miberia.AnsiSql.AST;
using AstNil = Zenletia.Common.Nil;
using static Miberia.Ora.Sql.Ast.OraConstants;

namespace Miberia.Ora.Sql.Ast;

[SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable")]
public partial class OraCrossJoin
    : SqlCrossJoin
{
    /// <summary>
    /// Present when the source had NATURAL before CROSS; the [First] attribute places it ahead of
    /// the base class's Cross keyword.
    /// </summary>
    [First] public readonly Option<SqlKeyword> Natural;

    /// <summary>
    /// NATURAL written after CROSS; the [After] attribute places it between Cross and Inner.
    /// </summary>
    [After("Cross")] public readonly Option<SqlKeyword> Natural2;

    [After("Natural2")] public readonly Option<SqlKeyword> Inner;

    /// <summary>
    /// Every constructor reads this field, which makes sure the class's static initializer, and so
    /// the read of OraLanguageServices.InitToken, has run before any node exists.
    /// </summary>
    private static readonly AstNil InitToken = OraLanguageServices.InitToken;

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword cross, SqlKeyword join)
    {
        // Cross is checked before Join, so when both are null only Cross is named in the
        // exception.
        string member = cross is null ? nameof(Cross) : join is null ? nameof(Join) : null;

        if (member is not null)
            throw new ArgumentNullException(member, $"{nameof(OraCrossJoin)} must not contain null members.");

        // Returns true only so the call can sit inside a constructor-initializer conditional; a
        // failure never returns and throws instead.
        return true;
    }

    public const string NodeName = "CrossJoin";

    public override string GetPartialGrammarElement(Miberia.Assessment.AssessmentMode.Model.IElementsContext context)
    {
        // Rebuilds the keyword text from whichever optional keywords are present; for example,
        // with Natural and Inner set but not Natural2, the result is "NATURAL CROSS INNER JOIN".
        var naturalSt = this.Natural.HasValue ? "NATURAL " : string.Empty;
        var innerSt = this.Inner.HasValue ? "INNER " : string.Empty;
        var natural2St = this.Natural2.HasValue ? "NATURAL " : string.Empty;
        return $"{naturalSt}CROSS {natural2St}{innerSt}JOIN";
    }

    /// <summary>
    /// The validation runs inside the initializer, before the base constructor, so a null Cross or
    /// Join throws before any base state is built; the conditional always yields natural.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraCrossJoin(Option<SqlKeyword> natural, SqlKeyword cross, Option<SqlKeyword> natural2, Option<SqlKeyword> inner, SqlKeyword join, Option<SqlTableReference> tableReference2) : this(MemberValidation(cross, join) ? natural : default, cross, natural2, inner, join, tableReference2, 0) { }

    [ExcludeFromCodeCoverage]
    internal OraCrossJoin(Option<SqlKeyword> natural, SqlKeyword cross, Option<SqlKeyword> natural2, Option<SqlKeyword> inner, SqlKeyword join, Option<SqlTableReference> tableReference2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cross, join) ? natural : default, cross, natural2, inner, join, tableReference2) { }

    /// <summary>
    /// The unused int parameter only tells this overload apart from the validating internal one; it
    /// skips MemberValidation, so callers such as the serializer must pass non-null Cross and Join
    /// themselves.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraCrossJoin(
        Option<SqlKeyword> natural,
        SqlKeyword cross,
        Option<SqlKeyword> natural2,
        Option<SqlKeyword> inner,
        SqlKeyword join,
        Option<SqlTableReference> tableReference2,
        int __filler)
        : base(
            cross,
            join,
            tableReference2,
            0)
    {
        _ = InitToken;
        Natural = natural;
        Natural2 = natural2;
        Inner = inner;
    }

    [ExcludeFromCodeCoverage]
    protected OraCrossJoin(
        ref LocationInfo locationInfo,
        Option<SqlKeyword> natural,
        SqlKeyword cross,
        Option<SqlKeyword> natural2,
        Option<SqlKeyword> inner,
        SqlKeyword join,
        Option<SqlTableReference> tableReference2)
        : base(
            ref locationInfo,
            cross,
            join,
            tableReference2)
    {
        _ = InitToken;
        Natural = natural;
        Natural2 = natural2;
        Inner = inner;
    }

    /// <summary>
    /// Builds an error node with no keyword or table members set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraCrossJoin(
        ref LocationInfo locationInfo,
        bool isError)
        : base(
            ref locationInfo,
            isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    internal protected OraCrossJoin(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Always builds an error node, because it passes true as isError.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal protected OraCrossJoin(ref LocationInfo locationInfo)
        : base(
            ref locationInfo,
            true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected OraCrossJoin(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.CrossJoin;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // The slot indices follow the source order NATURAL, CROSS, NATURAL, INNER, JOIN, table;
        // any index of 6 or more throws, which matches SlotCount.
        switch (index)
        {
            case 0: return Natural.Fill(ref slot);
            case 1: return slot.Fill(this.Cross);
            case 2: return Natural2.Fill(ref slot);
            case 3: return Inner.Fill(ref slot);
            case 4: return slot.Fill(this.Join);
            case 5: return this.TableReference2.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;

    /// <summary>
    /// Created on first access of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static new Factory<OraCrossJoin, Builder> Factory =>
        factory ??= new NodeFactory();
    private class NodeFactory : Factory<OraCrossJoin, Builder>
    {
        protected override OraCrossJoin CreateErrorNode(ref LocationInfo location) => new OraCrossJoin(ref location);
        protected override OraCrossJoin CreateErrorNode(Sequence<PlainAtom> text) => new OraCrossJoin(text);
        public override Builder CreateBuilder(OraCrossJoin node) => new Builder(node);
    }

    /// <summary>
    /// Base-class copies only replace the table reference, so all three keywords keep their current
    /// values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SqlJoinElement CopyJoinElement(Option<SqlTableReference>? tableReference2, ICopyTrackerTokenSource trackerTokenSource) =>
        Copy(tableReference2: tableReference2, trackerTokenSource: trackerTokenSource);

    [ExcludeFromCodeCoverage]
    public new OraCrossJoin Copy(
        bool? natural = default,
        bool? natural2 = default,
        bool? inner = default,
        Option<SqlTableReference>? tableReference2 = default,
        ICopyTrackerTokenSource trackerTokenSource = default)
    {
        // Each bool? works as a tri-state: null keeps the existing keyword, true inserts a fresh
        // keyword, and false removes it. For example, Copy(inner: false) on NATURAL CROSS INNER
        // JOIN yields NATURAL CROSS JOIN.
        var copy = OraEmit.Instance.CreateCrossJoin(natural: natural.HasValue ? natural.Value ? (SqlKeyword)AnsiSql.AST.Keyword.Natural : Option.Empty : this.Natural, cross: this.Cross, natural2: natural2.HasValue ? natural2.Value ? (SqlKeyword)AnsiSql.AST.Keyword.Natural : Option.Empty : this.Natural2, inner: inner.HasValue ? inner.Value ? (SqlKeyword)AnsiSql.AST.Keyword.Inner : Option.Empty : this.Inner, join: this.Join, tableReference2: tableReference2.HasValue ? tableReference2.Value : this.TableReference2);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        OraEmit.Instance.CreateCrossJoin(ctx.Apply(this.Natural), ctx.Apply(this.Cross), ctx.Apply(this.Natural2), ctx.Apply(this.Inner), ctx.Apply(this.Join), ctx.Apply(this.TableReference2));

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get
        {
            return OraLanguageServices.Instance;
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraCrossJoin>
    {
        public override long Key => OraCrossJoin.uniqueKey;

        protected override void WriteChildren(OraCrossJoin node, SerializerContext ctx)
        {
        	// Written in slot order, the order CreateObject reads them back.
        	node.Natural.Serialize(ctx);
        	ctx.Write<SqlKeyword>(node.Cross);
        	node.Natural2.Serialize(ctx);
        	node.Inner.Serialize(ctx);
        	ctx.Write<SqlKeyword>(node.Join);
        	node.TableReference2.Serialize(ctx);
        }

        protected override OraCrossJoin CreateObject(SerializerContext ctx)
        {
            // Reads the members back in the order WriteChildren wrote them and uses the
            // non-validating constructor.
            return new OraCrossJoin(Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read() /* SqlKeyword */, Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read() /* SqlKeyword */, Option<SqlTableReference>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public new partial class Builder : CompoundBuilder<OraCrossJoin>
    {
        /// <summary>
        /// Null means no choice has been made: building from an origin keeps its keyword, and a
        /// true or false sets or removes it.
        /// </summary>
        private bool? natural;
        private bool? natural2;
        private bool? inner;
        private Member<SqlTableReference> tableReference2;

        public override int TypeId => OraConstants.CrossJoin;

        public bool? Natural
        {
            get
            {
                return natural;
            }

            set
            {
                natural = value;
                SetModified();
            }
        }

        public bool? Natural2
        {
            get
            {
                return natural2;
            }

            set
            {
                natural2 = value;
                SetModified();
            }
        }

        public bool? Inner
        {
            get
            {
                return inner;
            }

            set
            {
                inner = value;
                SetModified();
            }
        }

        public SqlTableReference TableReference2
        {
            get
            {
                return this.tableReference2.Value;
            }

            set
            {
                // The builder is passed along with the value, presumably so the Member can mark
                // this builder as modified.
                this.tableReference2.SetValue(value, this);
            }
        }

        /// <summary>
        /// Gets a nested builder for the table reference through the shared slot; a builder present
        /// at build time takes precedence over the plain value.
        /// </summary>
        public TBuilder GetTableReference2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlTableReference
            where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((IBaseBuilder)this).GetBuilder(factory, ref this.tableReference2);

        public void SetTableReference2Builder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlTableReference => this.tableReference2.SetBuilder(builder, this);

        public MemberProxy<SqlTableReference> GetTableReference2Slot() => CreateMemberProxy(this, static builder => ref builder.tableReference2);

        protected override OraCrossJoin BuildImpl()
        {
            // With an origin node the build is a Copy, so unset keyword flags keep the origin's
            // keywords; the table reference is always passed, preferring the nested builder's
            // output over the stored value.
            if (Origin is not null)
                return Origin.Copy(natural: natural, natural2: natural2, inner: inner, tableReference2: Option.New(this.tableReference2.Builder?.Build() ?? this.tableReference2.Value), trackerTokenSource: CopyTrackerToken);

            try
            {
                return OraEmit.Instance.CrossJoin(natural: natural, natural2: natural2, inner: inner, tableReference2: this.tableReference2.Builder?.Build() ?? this.tableReference2.Value, comments: Comments);
            }
            catch (ArgumentNullException ex)
            {
                // A null required member from OraEmit is reported as a missing-member error of
                // this builder rather than a raw ArgumentNullException.
                throw GetMissingMemberException(ex);
            }
        }
    }

    /// <summary>
    /// The serializer's Key returns this value to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723780788415L;
}
