/*
 * Defines an immutable syntax-tree node for a lead/lag call, made of a function name, a
 * parenthesised measure expression, an OVER keyword and a parenthesised lead/lag clause. The
 * internal constructors check every child for null and then chain to protected constructors that
 * only store the children. The other constructors build error or text-based nodes and leave all
 * children null. GetSlot, the serializer and Replace all walk the eight children in the same
 * source order. Copy and the nested Builder rebuild nodes through OraEmit, and only the name, the
 * measure expression and the clause can be changed.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public class OraLeadLagExpression : SqlExpr, IOraAst
{
    /// <summary>
    /// The children are kept in source order, and slot indices 0 to 7, WriteChildren and
    /// CreateObject all depend on that same order.
    /// </summary>
    public readonly OraLeadLagFunctionName FunctionName;
    public readonly SqlPunctuator Lpar;
    public readonly SqlExpr CalcMeasExpr;
    public readonly SqlPunctuator Rpar;
    public readonly SqlKeyword Over;
    public readonly SqlPunctuator Lpar1;
    public readonly OraLeadLagClause LeadLagClause;
    public readonly SqlPunctuator Rpar1;

    public const string NodeName = "LeadLagExpression";

    /// <summary>
    /// Reading OraLanguageServices.InitToken in the static constructor makes that class initialize
    /// before any node of this type exists; the `_ = InitToken` lines in the constructors only
    /// touch this copy.
    /// </summary>
    private static readonly Nil InitToken;

    static OraLeadLagExpression()
    {
        InitToken = OraLanguageServices.InitToken;
    }

    /// <exception cref="System.ArgumentNullException">
    /// If <paramref name="functionName"/> is null.
    /// If <paramref name="lpar"/> is null.
    /// If <paramref name="calcMeasExpr"/> is null.
    /// If <paramref name="rpar"/> is null.
    /// If <paramref name="over"/> is null.
    /// If <paramref name="lpar1"/> is null.
    /// If <paramref name="leadLagClause"/> is null.
    /// If <paramref name="rpar1"/> is null.
    /// </exception>
    [ExcludeFromCodeCoverage]
    internal OraLeadLagExpression(OraLeadLagFunctionName functionName, SqlPunctuator lpar, SqlExpr calcMeasExpr, SqlPunctuator rpar, SqlKeyword over, SqlPunctuator lpar1, OraLeadLagClause leadLagClause, SqlPunctuator rpar1)
        : this(
            MemberValidation(functionName, lpar, calcMeasExpr, rpar, over, lpar1, leadLagClause, rpar1) ? functionName : null!, 
            lpar, calcMeasExpr, rpar, over, lpar1, leadLagClause, rpar1, 0)
    {
    }

    /// <exception cref="System.ArgumentNullException">
    /// If <paramref name="functionName"/> is null.
    /// If <paramref name="lpar"/> is null.
    /// If <paramref name="calcMeasExpr"/> is null.
    /// If <paramref name="rpar"/> is null.
    /// If <paramref name="over"/> is null.
    /// If <paramref name="lpar1"/> is null.
    /// If <paramref name="leadLagClause"/> is null.
    /// If <paramref name="rpar1"/> is null.
    /// </exception>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraLeadLagFunctionName functionName, SqlPunctuator lpar, SqlExpr calcMeasExpr, SqlPunctuator rpar, SqlKeyword over, SqlPunctuator lpar1, OraLeadLagClause leadLagClause, SqlPunctuator rpar1)
    {
        // Only the first null member in declaration order is named, so if both lpar and over are
        // null, the exception reports "Lpar".
        var memberName = functionName is null ? "FunctionName" : lpar is null ? "Lpar" : calcMeasExpr is null ? "CalcMeasExpr" : rpar is null ? "Rpar" : over is null ? "Over" : lpar1 is null ? "Lpar1" : leadLagClause is null ? "LeadLagClause" : rpar1 is null ? "Rpar1" : null;
        if (memberName is not null)
        {
            throw new ArgumentNullException(memberName, "OraLeadLagExpression must not contain null members.");
        }
        // Returning true lets this check sit inside a constructor-initializer ternary; because it
        // throws on any null, the null! branch is never taken.
        return true;
    }

    /// <summary>
    /// The unused int parameter separates this non-validating constructor from the validating one
    /// with the same children; CreateObject also calls it, so deserialized nodes skip the null
    /// check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraLeadLagExpression(OraLeadLagFunctionName functionName, SqlPunctuator lpar, SqlExpr calcMeasExpr, SqlPunctuator rpar, SqlKeyword over, SqlPunctuator lpar1, OraLeadLagClause leadLagClause, SqlPunctuator rpar1, int __filler)
        : base(0)
    {
        _ = InitToken;
        FunctionName = functionName;
        Lpar = lpar;
        CalcMeasExpr = calcMeasExpr;
        Rpar = rpar;
        Over = over;
        Lpar1 = lpar1;
        LeadLagClause = leadLagClause;
        Rpar1 = rpar1;
    }

    /// <exception cref="System.ArgumentNullException">
    /// If <paramref name="functionName"/> is null.
    /// If <paramref name="lpar"/> is null.
    /// If <paramref name="calcMeasExpr"/> is null.
    /// If <paramref name="rpar"/> is null.
    /// If <paramref name="over"/> is null.
    /// If <paramref name="lpar1"/> is null.
    /// If <paramref name="leadLagClause"/> is null.
    /// If <paramref name="rpar1"/> is null.
    /// </exception>
    [ExcludeFromCodeCoverage]
    internal OraLeadLagExpression(OraLeadLagFunctionName functionName, SqlPunctuator lpar, SqlExpr calcMeasExpr, SqlPunctuator rpar, SqlKeyword over, SqlPunctuator lpar1, OraLeadLagClause leadLagClause, SqlPunctuator rpar1, ref LocationInfo locationInfo)
        : this(ref locationInfo, 
            MemberValidation(functionName, lpar, calcMeasExpr, rpar, over, lpar1, leadLagClause, rpar1) ? functionName : null!, 
            lpar, calcMeasExpr, rpar, over, lpar1, leadLagClause, rpar1)
    {
    }

    /// <summary>
    /// Stores the children together with their source location, and the node is marked as not being
    /// an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraLeadLagExpression(ref LocationInfo locationInfo, OraLeadLagFunctionName functionName, SqlPunctuator lpar, SqlExpr calcMeasExpr, SqlPunctuator rpar, SqlKeyword over, SqlPunctuator lpar1, OraLeadLagClause leadLagClause, SqlPunctuator rpar1)
        : base(ref locationInfo, isError: false)
    {
        _ = InitToken;
        FunctionName = functionName;
        Lpar = lpar;
        CalcMeasExpr = calcMeasExpr;
        Rpar = rpar;
        Over = over;
        Lpar1 = lpar1;
        LeadLagClause = leadLagClause;
        Rpar1 = rpar1;
    }

    /// <summary>
    /// Leaves every child null, so GetSlot on such a node fills slots with null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraLeadLagExpression(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Builds a node from raw text with no children set; NodeFactory uses it for text error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraLeadLagExpression(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Produces an error node (isError: true) with null children; NodeFactory uses it for
    /// location-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraLeadLagExpression(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected OraLeadLagExpression(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    protected override Precedence Precedence => Precedence.Unary;

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.LeadLagExpression;

    
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Maps each slot index to a child in source order, and any index outside 0 to 7 throws
        // ArgumentException.
        return index switch
        {
            0 => slot.Fill(FunctionName),
            1 => slot.Fill(Lpar),
            2 => slot.Fill(CalcMeasExpr),
            3 => slot.Fill(Rpar),
            4 => slot.Fill(Over),
            5 => slot.Fill(Lpar1),
            6 => slot.Fill(LeadLagClause),
            7 => slot.Fill(Rpar1),
            _ => throw new ArgumentException("Index out of bounds")
        };
    }

    /// <summary>
    /// Must equal the number of cases handled by GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 8;

    
    /// <summary>
    /// Error nodes come from the constructors that leave the children null, and CreateBuilder wraps
    /// an existing node as the builder's origin.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraLeadLagExpression, Builder>
    {
        
        protected override OraLeadLagExpression CreateErrorNode(ref LocationInfo location)
        {
            return new OraLeadLagExpression(ref location);
        }

        protected override OraLeadLagExpression CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraLeadLagExpression(text);
        }

        public override Builder CreateBuilder(OraLeadLagExpression node)
        {
            return new Builder(node);
        }
    }
    
    [ExcludeFromCodeCoverage]
    public static Factory<OraLeadLagExpression, Builder> Factory => factory ?? (factory = new NodeFactory());
    private static NodeFactory factory;
    
    /// <summary>
    /// Exported for MEF composition as an ISerializerDelegate, and Key ties this serializer to the
    /// node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraLeadLagExpression>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(OraLeadLagExpression node, SerializerContext ctx)
        {
            // This write order must match the read order in CreateObject exactly, or the casts
            // there will fail or assign the wrong children.
            ctx.Write(node.FunctionName);
            ctx.Write(node.Lpar);
            ctx.Write(node.CalcMeasExpr);
            ctx.Write(node.Rpar);
            ctx.Write(node.Over);
            ctx.Write(node.Lpar1);
            ctx.Write(node.LeadLagClause);
            ctx.Write(node.Rpar1);
        }
        /// <summary>
        /// Reads the eight children back in write order; a mismatched stream raises
        /// InvalidCastException from the casts, and null children are not rejected because the
        /// filler constructor is used.
        /// </summary>
        protected override OraLeadLagExpression CreateObject(SerializerContext ctx) => new OraLeadLagExpression(
            (OraLeadLagFunctionName)ctx.Read(),
            (SqlPunctuator)ctx.Read(),
            (SqlExpr)ctx.Read(),
            (SqlPunctuator)ctx.Read(),
            (SqlKeyword)ctx.Read(),
            (SqlPunctuator)ctx.Read(),
            (OraLeadLagClause)ctx.Read(),
            (SqlPunctuator)ctx.Read(),
            0);
    }
    
    /// <summary>
    /// The constant returned by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276_723780_063239L;

    [ExcludeFromCodeCoverage]
    public OraLeadLagExpression Copy(LeadLagFunctionName? functionName = default, SqlExpr? calcMeasExpr = null, OraLeadLagClause? leadLagClause = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // Each null argument keeps this node's current child, and the punctuators and OVER are
        // always taken from this node; for example, Copy(calcMeasExpr: e) gives a node with the
        // same name and clause but with e as the measure.
        var result = OraEmit.Instance.CreateLeadLagExpression(functionName != null ? OraEmit.Instance.LeadLagFunctionName(functionName.Value) : this.FunctionName, this.Lpar, calcMeasExpr ?? this.CalcMeasExpr, this.Rpar, this.Over, this.Lpar1, leadLagClause ?? this.LeadLagClause, this.Rpar1);
        // Links the new node to this one through the tracker token source, if one is given.
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateLeadLagExpression(
        ctx.Apply(this.FunctionName), ctx.Apply(this.Lpar), ctx.Apply(this.CalcMeasExpr), ctx.Apply(this.Rpar), ctx.Apply(this.Over), ctx.Apply(this.Lpar1), ctx.Apply(this.LeadLagClause), ctx.Apply(this.Rpar1));

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => OraLanguageServices.Instance;
    
    /// <summary>
    /// Helper class for build new instances of OraLeadLagExpression
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraLeadLagExpression>
    {
        /// <summary>
        /// Only these three members can be edited, and the punctuators and OVER keyword come from
        /// the origin or from OraEmit.
        /// </summary>
        private LeadLagFunctionName functionName;
        private BaseBuilder.Member<SqlExpr> calcMeasExpr;
        private BaseBuilder.Member<OraLeadLagClause> leadLagClause;

        public Builder(OraLeadLagExpression origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                // Converts the origin's function-name node to the enum through its Kind value.
                functionName = (LeadLagFunctionName)origin.FunctionName.Kind;
                calcMeasExpr.Value = origin.CalcMeasExpr;
                leadLagClause.Value = origin.LeadLagClause;
            }
        }

        public override int TypeId => OraConstants.LeadLagExpression;

        /// <exception cref="System.ComponentModel.DataAnnotations.ValidationException">When the value is being set to a proper <see href="Zenletia.Common/IBaseBuilder" />.</exception>
        public LeadLagFunctionName FunctionName
        {
            get => functionName;
            set
            {
                var origin = Origin;
                // Any enum value is accepted without a null check, and SetModified records the
                // change.
                functionName = value;
                SetModified();
            }
        }

        /// <exception cref="System.ComponentModel.DataAnnotations.ValidationException">When the value is being set to a proper <see href="Zenletia.Common/IBaseBuilder" />.</exception>
        /// <exception cref="System.ArgumentNullException">When the value to be set is null.</exception>
        public SqlExpr CalcMeasExpr
        {
            get => calcMeasExpr.Value;
            // A null value is rejected before it reaches the member, so the previous value stays
            // in place.
            set => calcMeasExpr.SetValue(value ?? throw new ArgumentNullException("value", "CalcMeasExpr value can't be null."), this);
        }

        public TBuilder GetCalcMeasExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Passes the member by reference so the base builder can read and update this
            // builder's own slot, not a copy.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref calcMeasExpr);
        }

        /// <exception cref="System.ComponentModel.DataAnnotations.ValidationException">When the given builder is invalid.</exception>
        /// <exception cref="System.ArgumentNullException">When the builder is required to build the object but not was set.</exception>
        public void SetCalcMeasExprBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            // Replaces any value held by the member with a child builder that is resolved when
            // this builder builds.
            calcMeasExpr.SetBuilder(builder, this);
        }

        public MemberProxy<SqlExpr> GetCalcMeasExprSlot()
        {
            // The member is a struct field, so the ref-returning lambda lets the proxy work on the
            // builder's actual field.
            return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.calcMeasExpr);
        }

        /// <exception cref="System.ComponentModel.DataAnnotations.ValidationException">When the value is being set to a proper <see href="Zenletia.Common/IBaseBuilder" />.</exception>
        /// <exception cref="System.ArgumentNullException">When the value to be set is null.</exception>
        public OraLeadLagClause LeadLagClause
        {
            get => leadLagClause.Value;
            set => leadLagClause.SetValue(value ?? throw new ArgumentNullException("value", "LeadLagClause value can't be null."), this);
        }

        public TBuilder GetLeadLagClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraLeadLagClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraLeadLagClause, TNode, TBuilder>(factory, ref leadLagClause);
        }

        /// <exception cref="System.ComponentModel.DataAnnotations.ValidationException">When the given builder is invalid.</exception>
        /// <exception cref="System.ArgumentNullException">When the builder is required to build the object but not was set.</exception>
        public void SetLeadLagClauseBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : OraLeadLagClause
        {
            // Works the same way as SetCalcMeasExprBuilder, but for the clause member.
            leadLagClause.SetBuilder(builder, this);
        }

        public MemberProxy<OraLeadLagClause> GetLeadLagClauseSlot()
        {
            return CreateMemberProxy<Builder, OraLeadLagClause>(this, (Builder builder) => ref builder.leadLagClause);
        }

        /// <exception cref="System.ArgumentNullException">When the builder is required to build the object but not was set.</exception>
        protected override OraLeadLagExpression BuildImpl()
        {
            // With an origin, the build is a Copy that always passes the current function name,
            // since a non-null enum is never null when lifted. The punctuators and OVER come from
            // the origin.
            if (Origin is not null)
            {
                return Origin.Copy(functionName, calcMeasExpr.GetValue(), leadLagClause.GetValue(), this.CopyTrackerToken);
            }
            try
            {
                // Without an origin, a FunctionName that was never set falls back to the enum's
                // default value, and the builder's comments are attached.
                return OraEmit.Instance.LeadLagExpression(functionName, calcMeasExpr.GetValue(), leadLagClause.GetValue(), Comments);
            }
            catch (ArgumentNullException ex)
            {
                // A missing measure expression or clause surfaces as ArgumentNullException, which
                // is turned into the builder's missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
