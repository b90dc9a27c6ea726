/*
 * Represents a SQL set-function call as a syntax-tree node made of an operation, an opening
 * punctuator, an optional set quantifier, a value expression and a closing punctuator, all held in
 * read-only fields. The internal constructors check the four required members for null and then
 * pass them to protected constructors that store them; other constructors build error nodes from
 * location info or raw text. Tree walks read the children through GetSlot in the fixed order 0 to
 * 4, and the nested Serializer writes and reads them in that same order. Copy and Replace create
 * new nodes through TdEmit, and the Builder either copies an origin node or builds a new one.
 */
namespace Miberia.T12Data.Sql.Ast;

using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

#nullable disable
public class TdGeneralSetFunction : SqlExpr, IT12DataAst
{
    public readonly TdComputationalOperationAlias ComputationalOperation;
    public readonly SqlPunctuator Lpar;
    public readonly global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSetQuantifier> SetQuantifier;
    public readonly SqlExpr ValueExpression;
    public readonly SqlPunctuator Rpar;

    /// <summary>
    /// Assigned once in the static constructor from TdLanguageServices.InitToken; the instance
    /// constructors only read it into a discard.
    /// </summary>
    private static readonly Nil InitToken;

    protected override Precedence Precedence => Precedence.Primary;

    /// <summary>
    /// MemberValidation runs inside the chained call's argument list so the null checks happen
    /// before any field is stored. It either throws or returns true, so the ternary always passes
    /// computationalOperation through. The trailing 0 only selects the protected storing overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdGeneralSetFunction(TdComputationalOperationAlias computationalOperation, SqlPunctuator lpar, global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSetQuantifier> setQuantifier, SqlExpr valueExpression, SqlPunctuator rpar)
        : this(MemberValidation(computationalOperation, lpar, valueExpression, rpar) ? computationalOperation : default, lpar, setQuantifier, valueExpression, rpar, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static System.Boolean MemberValidation(TdComputationalOperationAlias computationalOperation, SqlPunctuator lpar, SqlExpr valueExpression, SqlPunctuator rpar)
    {
        // Members are checked in declaration order and only the first null is reported, so with
        // both lpar and rpar null the exception names "Lpar". SetQuantifier is not checked because
        // it is an Option that may be empty.
        string name = default;
        if(computationalOperation is null) name = "ComputationalOperation";
        else if(lpar is null) name = "Lpar";
        else if(valueExpression is null) name = "ValueExpression";
        else if(rpar is null) name = "Rpar";
        if(name != default) throw new ArgumentNullException(name, "TdGeneralSetFunction must not contain null members.");
        return true;
    }

    /// <summary>
    /// Stores the members without validation. Serializer.CreateObject calls it directly, so nodes
    /// read from a stream skip the null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdGeneralSetFunction(TdComputationalOperationAlias computationalOperation, SqlPunctuator lpar, global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSetQuantifier> setQuantifier, SqlExpr valueExpression, SqlPunctuator rpar, System.Int32 __filler)
        : base(0)
    {
        _ = InitToken;
        this.ComputationalOperation = computationalOperation;
        this.Lpar = lpar;
        this.SetQuantifier = setQuantifier;
        this.ValueExpression = valueExpression;
        this.Rpar = rpar;
    }

    /// <summary>
    /// Same validation as the other internal constructor; the location info moves to the front of
    /// the chained call so it resolves to a distinct protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdGeneralSetFunction(TdComputationalOperationAlias computationalOperation, SqlPunctuator lpar, global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSetQuantifier> setQuantifier, SqlExpr valueExpression, SqlPunctuator rpar, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(computationalOperation, lpar, valueExpression, rpar) ? computationalOperation : default, lpar, setQuantifier, valueExpression, rpar)
    {
    }

    /// <summary>
    /// The false argument marks the node as not being an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdGeneralSetFunction(ref LocationInfo locationInfo, TdComputationalOperationAlias computationalOperation, SqlPunctuator lpar, global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSetQuantifier> setQuantifier, SqlExpr valueExpression, SqlPunctuator rpar)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        this.ComputationalOperation = computationalOperation;
        this.Lpar = lpar;
        this.SetQuantifier = setQuantifier;
        this.ValueExpression = valueExpression;
        this.Rpar = rpar;
    }

    /// <summary>
    /// Leaves all five member fields at their defaults, so GetSlot on such a node fills slots from
    /// null or default members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdGeneralSetFunction(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Used by NodeFactory to build an error node from raw text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdGeneralSetFunction(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Passes true as the error flag; NodeFactory uses this for error nodes built from a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdGeneralSetFunction(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdGeneralSetFunction(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Same id as Builder.TypeId, which ties the builder to this node kind.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.GeneralSetFunction;

    public const string NodeName = "GeneralSetFunction";

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot indexes follow field order, and SlotCount must stay at 5 to match. The quantifier
        // fills its own slot through the Option so that an empty quantifier can be handled. Index
        // 5 or a negative index throws.
        switch (index)
        {
            case 0: return slot.Fill(this.ComputationalOperation);
            case 1: return slot.Fill(this.Lpar);
            case 2: return this.SetQuantifier.Fill(ref slot);
            case 3: return slot.Fill(this.ValueExpression);
            case 4: return slot.Fill(this.Rpar);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    /// <summary>
    /// Created on first access of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static new Factory<TdGeneralSetFunction, TdGeneralSetFunction.Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    public TdGeneralSetFunction Copy(
        TdComputationalOperationAlias computationalOperation = null,
        global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSetQuantifier>? setQuantifier = null,
        SqlExpr valueExpression = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current member; Lpar and Rpar are always kept. setQuantifier
        // is a nullable Option, so null keeps the current quantifier, while an Option with no
        // value clears it. For example, Copy(valueExpression: e) keeps the operation, the
        // quantifier and both punctuators. TrackCopy then links the result to this node.
        TdGeneralSetFunction result = TdEmit.Instance.CreateGeneralSetFunction(
            computationalOperation == null ? this.ComputationalOperation : computationalOperation,
            this.Lpar,
            setQuantifier == null ? this.SetQuantifier : (global::Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlSetQuantifier>) setQuantifier,
            valueExpression == null ? this.ValueExpression : valueExpression,
            this.Rpar);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Each of the five members is passed through the replacer context in slot order, and a new
        // node is built from the results.
        return TdEmit.Instance.CreateGeneralSetFunction(
            ctx.Apply(this.ComputationalOperation),
            ctx.Apply(this.Lpar),
            ctx.Apply(this.SetQuantifier),
            ctx.Apply(this.ValueExpression),
            ctx.Apply(this.Rpar));
    }

    [ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services => TdLanguageServices.Instance;

    static TdGeneralSetFunction()
    {
        InitToken = TdLanguageServices.InitToken;
    }

    /// <summary>
    /// Error nodes come from the protected internal constructors that take a location or raw text;
    /// the builder wraps an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdGeneralSetFunction, TdGeneralSetFunction.Builder>
    {
        protected override TdGeneralSetFunction CreateErrorNode(ref LocationInfo location)
        {
            return new TdGeneralSetFunction(ref location);
        }

        protected override TdGeneralSetFunction CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdGeneralSetFunction(text);
        }

        public override TdGeneralSetFunction.Builder CreateBuilder(TdGeneralSetFunction node)
        {
            return new TdGeneralSetFunction.Builder(node);
        }
    }

    /// <summary>
    /// Exported as an ISerializerDelegate, so it is found through composition rather than by a
    /// direct reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdGeneralSetFunction>
    {
        /// <summary>
        /// Identifies this node type among the serializers.
        /// </summary>
        public override long Key => TdGeneralSetFunction.uniqueKey;

        protected override void WriteChildren(TdGeneralSetFunction node, SerializerContext ctx)
        {
            // Write order must match the read order in CreateObject; changing one side alone makes
            // the children read back into the wrong members.
            ctx.Write<TdComputationalOperationAlias>(node.ComputationalOperation);
            ctx.Write<SqlPunctuator>(node.Lpar);
            node.SetQuantifier.Serialize(ctx);
            ctx.Write<SqlExpr>(node.ValueExpression);
            ctx.Write<SqlPunctuator>(node.Rpar);
        }

        protected override TdGeneralSetFunction CreateObject(SerializerContext ctx)
        {
            // The trailing 0 selects the unvalidated protected constructor.
            return new TdGeneralSetFunction(
                (TdComputationalOperationAlias)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                Option<SqlSetQuantifier>.Read(ctx),
                (SqlExpr)ctx.Read(),
                (SqlPunctuator)ctx.Read(), 0);
        }
    }

    private const System.Int64 uniqueKey = 639276723623618143;

    /// <summary>
    /// Holds the operation directly, and holds the quantifier and value expression as Member slots
    /// that can contain either a value or a child builder. The punctuators are not held; with an
    /// origin they come from the origin through Copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdGeneralSetFunction>
    {
        private TdComputationalOperationAlias computationalOperation;
        private Member<SqlSetQuantifier> setQuantifier = default;
        private Member<SqlExpr> valueExpression;

        public Builder(TdGeneralSetFunction origin = null)
            : base(origin)
        {
            if(origin != null)
            {
                this.computationalOperation = origin.ComputationalOperation;
                // An empty origin quantifier leaves the slot at its default.
                if(origin.SetQuantifier.HasValue) this.setQuantifier.Value = origin.SetQuantifier.Value;
                this.valueExpression.Value = origin.ValueExpression;
            }
        }

        public override int TypeId => TdConstants.GeneralSetFunction;

        public TdComputationalOperationAlias ComputationalOperation
        {
            get => this.computationalOperation;
            set
            {
                // Null is rejected only when there is no origin, because BuildImpl then passes the
                // value to Copy, where null means keep the origin's operation.
                if(this.Origin == null && value == null) throw new ArgumentNullException(nameof(value), $"{nameof(this.ComputationalOperation)} value can't be null.");
                this.computationalOperation = value;
                this.SetModified();
            }
        }

        public SqlSetQuantifier SetQuantifier
        {
            get => this.setQuantifier.Value;
            set => this.setQuantifier.SetValue(value, this);
        }

        public TBuilder GetSetQuantifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlSetQuantifier
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<SqlSetQuantifier, TNode, TBuilder>(factory, ref this.setQuantifier);
        }

        public void SetSetQuantifierBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlSetQuantifier
        {
            this.setQuantifier.SetBuilder((IAstBuilder<SqlSetQuantifier>)builder, this);
        }

        public MemberProxy<SqlSetQuantifier> GetSetQuantifierSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SqlSetQuantifier>(this, static builder => ref builder.setQuantifier);
        }

        public SqlExpr ValueExpression
        {
            get => this.valueExpression.Value;
            // Unlike ComputationalOperation, null is rejected even when there is an origin.
            set => this.valueExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(this.ValueExpression)} value can't be null."), this);
        }

        public TBuilder GetValueExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.valueExpression);
        }

        public void SetValueExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            this.valueExpression.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
        }

        public MemberProxy<SqlExpr> GetValueExpressionSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.valueExpression);
        }

        protected override TdGeneralSetFunction BuildImpl()
        {
            // With an origin the node is rebuilt through Copy. For the quantifier, a child
            // builder's result wins over a stored value, and the result is wrapped in an Option.
            // The copy tracker token is passed on so the new node is linked to its origin.
            if(this.Origin != null)
            {
                return this.Origin.Copy(
                    computationalOperation: this.computationalOperation,
                    setQuantifier: Option.New(((IBuilder<SqlSetQuantifier>)this.setQuantifier.Builder)?.Build() ?? this.setQuantifier.Value),
                    valueExpression: this.valueExpression.GetValue(),
                    trackerTokenSource: base.CopyTrackerToken);
            }

            try
            {
                // Without an origin the node is created from scratch with the builder's comments,
                // and the punctuators are not passed. An ArgumentNullException from a missing
                // member is turned into the base builder's missing-member exception.
                return TdEmit.Instance.GeneralSetFunction(
                    computationalOperation: this.computationalOperation,
                    valueExpression: this.valueExpression.GetValue(),
                    setQuantifier: ((IBuilder<SqlSetQuantifier>)this.setQuantifier.Builder)?.Build() ?? this.setQuantifier.Value,
                    comments: base.Comments);
            }
            catch(ArgumentNullException e)
            {
                throw base.GetMissingMemberException(e);
            }
        }
    }
}
#nullable restore
