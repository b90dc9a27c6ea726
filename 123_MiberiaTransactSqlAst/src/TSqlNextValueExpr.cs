/*
 * Represents a T-SQL NEXT VALUE FOR expression as an immutable syntax-tree node. The three
 * keywords and the qualified name live in the SqlNextValueExpr base, and this class adds an
 * optional over clause. Internal constructors check every required member for null, then hand off
 * to protected constructors that assign fields without checks. Other constructors build error
 * nodes for input that did not parse. Children are exposed to tree walkers through five ordered
 * slots, and Replace and the serializer use the same order. Edits go through the nested Builder,
 * whose BuildImpl either copies an origin node or asks TSqlEmit for a new one.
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

namespace Miberia.Transact.Sql.Ast;


[Category("Functions & Expressions", true, false)]
[GrammarElement("NEXT VALUE FOR", true, false)]
public class TSqlNextValueExpr : SqlNextValueExpr
{
    /// <summary>
    /// Over Clause
    /// </summary>
    public readonly Option<TSqlOverClause> OverClause;

    /// <summary> Node name constant. </summary>
    public const string NodeName = "NextValueExpr";

    /// <summary>
    /// Init token.
    /// </summary>
    private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

    /// <summary>Internal constructor.</summary>
    [ExcludeFromCodeCoverage]
    internal TSqlNextValueExpr(SqlKeyword next, SqlKeyword value, SqlKeyword @for, SqlName qualifiedName, Option<TSqlOverClause> overClause) : this(MemberValidation(next, value, @for, qualifiedName) ? next : null, value, @for, qualifiedName, overClause, 0) { }

    /// <summary>
    /// Called from the internal constructors' initializers, so the checks run before any base
    /// constructor. It either throws or returns true, which means the `? next : null` choice there
    /// always passes next through.
    /// </summary>
    [SuppressMessage("Microsoft.MSInternal", "CA908:AvoidTypesThatRequireJitCompilationInPrecompiledAssemblies", Justification = "Nothing to do here")]
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword next, SqlKeyword value, SqlKeyword @for, SqlName qualifiedName)
    {
        // Members are checked in order and only the first null is named. For example, with next
        // and value both null, argName is "Next".
        string argName = next is null ? "Next" : (value is null ? "Value" : (@for is null ? "For" : (qualifiedName is null ? "QualifiedName" : null)));
        if (argName != null)
            throw new ArgumentNullException(argName, "TSqlNextValueExpr must not contain null members.");
        return true;
    }

    /// <summary>
    /// Unchecked constructor. The trailing int only keeps this overload apart from the internal one
    /// with the same members, and callers pass 0. The deserializer calls it directly, so members
    /// read from a stream skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlNextValueExpr(SqlKeyword next, SqlKeyword value, SqlKeyword @for, SqlName qualifiedName, Option<TSqlOverClause> overClause, int __filler) : base(next, value, @for, qualifiedName, 0)
    {
        // This is to make sure the initialization order is correct.
        var token = TSqlNextValueExpr.InitToken;
        OverClause = overClause;
    }

    /// <summary>Internal constructor.</summary>
    [ExcludeFromCodeCoverage]
    internal TSqlNextValueExpr(SqlKeyword next, SqlKeyword value, SqlKeyword @for, SqlName qualifiedName, Option<TSqlOverClause> overClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(next, value, @for, qualifiedName) ? next : null, value, @for, qualifiedName, overClause) { }

    /// <summary>
    /// Location-carrying counterpart of the unchecked constructor, reached from the validating
    /// internal constructor that takes ref LocationInfo.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlNextValueExpr(ref LocationInfo locationInfo, SqlKeyword next, SqlKeyword value, SqlKeyword @for, SqlName qualifiedName, Option<TSqlOverClause> overClause) : base(ref locationInfo, next, value, @for, qualifiedName)
    {
        // This is to make sure the initialization order is correct.
        var token = TSqlNextValueExpr.InitToken;
        OverClause = overClause;
    }

    /// <summary>
    /// Error-node constructor that sets no members, so OverClause keeps its default value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlNextValueExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        // This is to make sure the initialization order is correct.
        var token = TSqlNextValueExpr.InitToken;
    }

    /// <summary>
    /// Builds an error node from raw text atoms; NodeFactory uses it for text that failed to parse.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlNextValueExpr(Sequence<PlainAtom> text) : base(text)
    {
        // This is to make sure the initialization order is correct.
        var token = TSqlNextValueExpr.InitToken;
    }

    /// <summary>
    /// Passes isError as true to the base; NodeFactory uses this one for error nodes known only by
    /// position.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlNextValueExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        // This is to make sure the initialization order is correct.
        var token = TSqlNextValueExpr.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlNextValueExpr(PlainAtom node) : base(node)
    {
        // This is to make sure the initialization order is correct.
        var token = TSqlNextValueExpr.InitToken;
    }


    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.NextValueExpr;

    /// <summary>
    /// Slot indices follow source order: NEXT, VALUE, FOR, qualified name, then over clause. They
    /// must stay in step with SlotCount. The over clause fills its slot through its Option rather
    /// than directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Next);
            case 1:
                return slot.Fill(Value);
            case 2:
                return slot.Fill(For);
            case 3:
                return slot.Fill(QualifiedName);
            case 4:
                return OverClause.Fill(ref slot);
            default:
                // Any index outside 0 to 4 throws.
                throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases that GetSlot handles.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;


    /// <summary> Factory for TSqlNextValueExpr nodes and builders.  </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlNextValueExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Only the qualified name and the over clause can be swapped; the keyword tokens always come
    /// from this node. A null qualifiedName keeps the current name. Because overClause is a
    /// nullable Option, leaving it at default keeps the current clause, while passing any Option,
    /// even an empty one, replaces it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlNextValueExpr Copy(
        SqlName qualifiedName = null,
        Option<TSqlOverClause>? overClause = default,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        TSqlNextValueExpr copy = TSqlEmit.Instance.CreateNextValueExpr(
            this.Next,
            this.Value,
            this.For,
            qualifiedName ?? this.QualifiedName,
            overClause != null ? overClause.Value : this.OverClause);
        // Hands the new node and the optional token source to TrackCopy, so copy tracking can
        // relate the copy to this node.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Rebuilds the node with every child passed through the replacer context, in the same order as
    /// the slots.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TSqlEmit.Instance.CreateNextValueExpr(
            ctx.Apply<SqlKeyword>(this.Next),
            ctx.Apply<SqlKeyword>(this.Value),
            ctx.Apply<SqlKeyword>(this.For),
            ctx.Apply<SqlName>(this.QualifiedName),
            ctx.Apply<TSqlOverClause>(this.OverClause));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TSqlLanguageServices.Instance;


    /// <summary> Carries the node factory instance. </summary>
    private static NodeFactory factory;

    /// <summary> Specific factory for TSqlNextValueExpr. </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlNextValueExpr, Builder>
    {
        /// <summary>
        /// Error nodes come in two forms: one located by position, one wrapping the text that
        /// failed to parse.
        /// </summary>
        protected override TSqlNextValueExpr CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlNextValueExpr(ref location);
        }

        protected override TSqlNextValueExpr CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlNextValueExpr(text);
        }

        /// <summary>
        /// A builder made here starts from the given node, which becomes its origin.
        /// </summary>
        public override Builder CreateBuilder(TSqlNextValueExpr node)
        {
            return new Builder(node);
        }
    }


    /// <summary>
    /// Returned as the serializer's Key to tag records of this node type.
    /// </summary>
    private const long uniqueKey = 639276723842523764L;

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate, so the serialization layer can find it by
    /// discovery.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlNextValueExpr>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order here is the read order in CreateObject; changing either side alone
        /// breaks round trips. The over clause writes itself through its Option.
        /// </summary>
        protected override void WriteChildren(TSqlNextValueExpr node, SerializerContext ctx)
        {
            ctx.Write(node.Next);
            ctx.Write(node.Value);
            ctx.Write(node.For);
            ctx.Write(node.QualifiedName);
            node.OverClause.Serialize(ctx);
        }

        protected override TSqlNextValueExpr CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the reads consume the stream in the order
            // WriteChildren wrote it.
            return new TSqlNextValueExpr(
                (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<TSqlOverClause>.Read(ctx), 0);
        }
    }

    /// <summary> Mutable builder class for TSqlNextValueExpr. </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlNextValueExpr>
    {
        /// <summary>
        /// The builder holds only the qualified name and the over clause; the keyword tokens cannot
        /// be edited here.
        /// </summary>
        private Member<SqlName> qualifiedName;

        private Member<TSqlOverClause> overClause;

        /// <summary>
        /// With an origin, its qualified name is always preloaded. Its over clause is preloaded
        /// only when present, so an absent clause leaves the member unset.
        /// </summary>
        public Builder(TSqlNextValueExpr origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.qualifiedName.Value = origin.QualifiedName;
                if (origin.OverClause.HasValue)
                    this.overClause.Value = origin.OverClause.Value;
            }
        }

        public override int TypeId => TSqlConstants.NextValueExpr;

        /// <summary> QualifiedName or error. </summary>
        public SqlName QualifiedName
        {
            get { return this.qualifiedName.Value; }
            set
            {
                // The qualified name is required, so null is rejected when it is set rather than
                // at build time.
                if (value is null) throw new ArgumentNullException("value", "QualifiedName value can't be null.");
                this.qualifiedName.SetValue(value, this);
            }
        }

        /// <summary>
        /// Replaces the stored value with a child builder made by the given factory. The member is
        /// passed by ref so GetBuilder can update the field itself.
        /// </summary>
        public TBuilder GetQualifiedNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref this.qualifiedName);
        }

        public void SetQualifiedNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            this.qualifiedName.SetBuilder(builder, this);
        }

        /// <summary>
        /// The proxy reaches the field through a ref-returning lambda, so changes made through it
        /// act on this builder's member.
        /// </summary>
        public MemberProxy<SqlName> GetQualifiedNameSlot()
        {
            return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.qualifiedName);
        }

        /// <summary> OverClause or error. </summary>
        public TSqlOverClause OverClause
        {
            get { return this.overClause.Value; }
            set
            {
                // No null check here, because the over clause is optional.
                this.overClause.SetValue(value, this);
            }
        }

        public TBuilder GetOverClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TSqlOverClause
            where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref this.overClause);
        }

        /// <summary>
        /// Shortcut that uses the standard TSqlOverClause factory.
        /// </summary>
        public TSqlOverClause.Builder GetOverClauseBuilder()
        {
            return this.GetOverClauseBuilder(TSqlOverClause.Factory);
        }

        public void SetOverClauseBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TSqlOverClause
        {
            this.overClause.SetBuilder(builder, this);
        }

        public MemberProxy<TSqlOverClause> GetOverClauseSlot()
        {
            return CreateMemberProxy<Builder, TSqlOverClause>(this, builder => ref builder.overClause);
        }

        /// <summary>
        /// For the over clause, a pending child builder is built and wins over a stored value.
        /// </summary>
        protected override TSqlNextValueExpr BuildImpl()
        {
            // With an origin, the node comes from Copy. Option.New means the nullable argument is
            // never default, so the builder's current over clause always replaces the origin's,
            // even when it is empty.
            if (this.Origin != null) return this.Origin.Copy(
                this.qualifiedName.GetValue(),
                Option.New<TSqlOverClause>((this.overClause.Builder?.Build()) ?? this.overClause.Value),
                this.CopyTrackerToken);
            try
            {
                return TSqlEmit.Instance.NextValueExpr(
                    this.qualifiedName.GetValue(),
                    (this.overClause.Builder?.Build()) ?? this.overClause.Value,
                    this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                // An ArgumentNullException from the emit call is rethrown as the exception that
                // GetMissingMemberException builds from it.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
