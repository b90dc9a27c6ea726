/*
 * Models the AS clause of a computed column as an immutable syntax node with two children: the AS
 * keyword and the computed expression. The checked constructors validate both children before
 * delegating to the constructors that assign fields. The error constructors leave both children
 * null. Children are exposed by slot index and rebuilt through TSqlEmit for copies and
 * replacements. The serializer writes and reads them in a fixed order, and a Builder tracks only
 * the expression.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {

public partial class TSqlAsExpressionColumnOption : TSqlCompound, ISqlColumnDefinitionOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, ITSqlAst, ISqlOrderSensitiveOption, ISqlComputedColumnOption
{

    public readonly SqlKeyword Aas;
    public readonly SqlExpr ComputedColumnExpr;

public const string NodeName = "AsExpressionColumnOption";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlAsExpressionColumnOption(SqlKeyword aas, SqlExpr computedColumnExpr)
        : this(MemberValidation(aas, computedColumnExpr) ? aas : null, computedColumnExpr, 0)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword aas, SqlExpr computedColumnExpr)
    {
        // Aas is checked first, so when both are null the exception names Aas.
        string nullMember = aas is null ? "Aas" : computedColumnExpr is null ? "ComputedColumnExpr" : null;
        if (nullMember is not null)
            throw new ArgumentNullException(nullMember, "TSqlAsExpressionColumnOption must not contain null members.");
        return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlAsExpressionColumnOption(SqlKeyword aas, SqlExpr computedColumnExpr, int __filler)
        : base(0)
    {
        this.Aas = aas;
        this.ComputedColumnExpr = computedColumnExpr;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlAsExpressionColumnOption(SqlKeyword aas, SqlExpr computedColumnExpr, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(aas, computedColumnExpr) ? aas : null, computedColumnExpr) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlAsExpressionColumnOption(ref LocationInfo locationInfo, SqlKeyword aas, SqlExpr computedColumnExpr): base(ref locationInfo, false) {
        this.Aas = aas;
        this.ComputedColumnExpr = computedColumnExpr;
    }

    /// <summary>
    /// The error-node constructors here and below assign no children, so Aas and ComputedColumnExpr
    /// stay null on such nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlAsExpressionColumnOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlAsExpressionColumnOption(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlAsExpressionColumnOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlAsExpressionColumnOption(PlainAtom node): base(node) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return TSqlConstants.AsExpressionColumnOption; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        // Slot 0 is the keyword and slot 1 the expression; this order must agree with SlotCount
        // and with the serializer's write order.
        if (index == 0) return slot.Fill(this.Aas);
        if (index == 1) return slot.Fill(this.ComputedColumnExpr);
        throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TSqlAsExpressionColumnOption, TSqlAsExpressionColumnOption.Builder> Factory {
        // The factory is created on first access and reused afterwards.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlAsExpressionColumnOption Copy(SqlExpr computedColumnExpr = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        var result = TSqlEmit.Instance.CreateAsExpressionColumnOption(this.Aas, computedColumnExpr ?? this.ComputedColumnExpr);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        // Both children pass through the context, and the result is a new node built by TSqlEmit,
        // not this one modified.
        return TSqlEmit.Instance.CreateAsExpressionColumnOption(ctx.Apply(this.Aas), ctx.Apply(this.ComputedColumnExpr));
    }

    private const long uniqueKey = 639276723842157771L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<TSqlAsExpressionColumnOption, Builder> {
        protected override TSqlAsExpressionColumnOption CreateErrorNode(ref LocationInfo location) {
            return new TSqlAsExpressionColumnOption(ref location);
        }

        protected override TSqlAsExpressionColumnOption CreateErrorNode(Sequence<PlainAtom> text) {
            return new TSqlAsExpressionColumnOption(text);
        }

        public override Builder CreateBuilder(TSqlAsExpressionColumnOption node) {
            return new Builder(node);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: Compound.CompoundSerializer<TSqlAsExpressionColumnOption>
    {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(TSqlAsExpressionColumnOption node, SerializerContext ctx) {
            ctx.Write(node.Aas);
            ctx.Write(node.ComputedColumnExpr);
        }

        protected override TSqlAsExpressionColumnOption CreateObject(SerializerContext ctx) {
            // Reads in the order WriteChildren wrote, Aas then ComputedColumnExpr, and uses the
            // unchecked constructor, so loading performs no null validation.
            return new TSqlAsExpressionColumnOption((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
        }
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<TSqlAsExpressionColumnOption> {
        /// <summary>
        /// Only the expression is copied, because the builder has no member for the AS keyword.
        /// </summary>
        public Builder(TSqlAsExpressionColumnOption origin = null): base(origin) {
            if (origin != null) {
                this.computedColumnExpr.Value = origin.ComputedColumnExpr;
            }
        }

        public override int TypeId { get { return TSqlConstants.AsExpressionColumnOption; } }
        private Member<SqlExpr> computedColumnExpr;

        public SqlExpr ComputedColumnExpr {
            get { return this.computedColumnExpr.Value; }
            // Null is rejected at once, so this setter cannot leave the builder holding a null
            // expression.
            set { this.computedColumnExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "ComputedColumnExpr value can't be null."), this); }
        }

        public TBuilder GetComputedColumnExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return GetBuilder(factory, ref this.computedColumnExpr);
        }

        public void SetComputedColumnExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr {
            this.computedColumnExpr.SetBuilder(builder, this);
        }

        public MemberProxy<SqlExpr> GetComputedColumnExprSlot() {
            return CreateMemberProxy(this, bldr => { return ref bldr.computedColumnExpr; });
        }
    
        /// <summary>
        /// With an origin, the node is copied, keeping the origin's Aas and passing the tracker
        /// token; without one, TSqlEmit builds a fresh node from the expression and the builder's
        /// comments.
        /// </summary>
        protected override TSqlAsExpressionColumnOption BuildImpl() {
            if (this.Origin != null) {
                return this.Origin.Copy(this.computedColumnExpr.GetValue(), this.CopyTrackerToken);
            }
            try {
                return TSqlEmit.Instance.AsExpressionColumnOption(this.computedColumnExpr.GetValue(), this.Comments);
            } catch (ArgumentNullException exc) {
                throw GetMissingMemberException(exc);
            }
        }
    }
}



}
