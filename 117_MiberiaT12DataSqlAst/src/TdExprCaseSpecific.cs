/*
 * Holds an expression followed by a parenthesized case-specific phrase, as an immutable
 * syntax-tree node with four children: the expression, an opening punctuator, the phrase and a
 * closing punctuator. Public constructors reject null children. Protected constructors assign them
 * without checks, or build error nodes. Tree walking reads the children through GetSlot,
 * serialization goes through the nested Serializer, and Copy, Replace and Builder produce new
 * nodes through TdEmit.Instance. As an ISqlBinding, it exposes the inner expression and no name.
 */
namespace Miberia.T12Data.Sql.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;

public class TdExprCaseSpecific : SqlExpr, IT12DataAst, INonTopLevelUnit, ISqlBinding
{
    
    /// <summary>
    /// The wrapped expression. It sits at slot 0, and GetExpression returns it.
    /// </summary>
    public readonly SqlExpr Expr;
    
    /// <summary>
    /// Opening punctuator at slot 1. Copy and Builder keep it from the starting node.
    /// </summary>
    public readonly SqlPunctuator Lpar;
    
    /// <summary>
    /// The phrase inside the parentheses, at slot 2. Copy and Builder can replace it.
    /// </summary>
    public readonly TdCaseSpecificPhrase CaseSpecific;
    
    /// <summary>
    /// Closing punctuator at slot 3. Like Lpar, it is never replaced through Copy or Builder.
    /// </summary>
    public readonly SqlPunctuator Rpar;
    
    public const string NodeName = @"ExprCaseSpecific";
    
    /// <summary>
    /// Set by the static constructor from TdLanguageServices.InitToken. Each instance constructor
    /// reads it and discards the value.
    /// </summary>
    private static readonly new Nil InitToken;
    /// <summary>
    /// Reports primary precedence, the level returned for this whole construct.
    /// </summary>
    protected override Precedence Precedence
    {
        get
        {
            return Precedence.Primary;
        }
    }
    
    /// <summary>
    /// This binding carries no name, so callers of ISqlBinding get null here.
    /// </summary>
    public string GetName()
    {
        return null;
    }
    
    /// <summary>
    /// Returns the inner expression without the parentheses or the phrase.
    /// </summary>
    public SqlExpr GetExpression()
    {
        return Expr;
    }
    
    /// <summary>
    /// Validates inside the constructor-chain argument, so a null child throws before any field is
    /// set. It then forwards to the filler overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdExprCaseSpecific(SqlExpr expr, SqlPunctuator lpar, TdCaseSpecificPhrase caseSpecific, SqlPunctuator rpar) : 
            this(((MemberValidation(expr, lpar, caseSpecific, rpar) == true) ? expr : null), lpar, caseSpecific, rpar, 0)
    {
    }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr expr, SqlPunctuator lpar, TdCaseSpecificPhrase caseSpecific, SqlPunctuator rpar)
    {
        // The first null in the order Expr, Lpar, CaseSpecific, Rpar is named. For example, if
        // only Rpar is null, the ArgumentNullException's parameter name is "Rpar".
        var checkResult = ((expr is null) ? @"Expr" : ((lpar is null) ? @"Lpar" : ((caseSpecific is null) ? @"CaseSpecific" : ((rpar is null) ? @"Rpar" : null))));
        if ((checkResult is not null))
        {
            throw new System.ArgumentNullException(checkResult, @"TdExprCaseSpecific must not contain null members.");
        };
        return true;
    }
    
    /// <summary>
    /// The int parameter only separates this signature from the others. This overload assigns the
    /// children with no check and no location, and the internal constructor and
    /// Serializer.CreateObject both rely on it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdExprCaseSpecific(SqlExpr expr, SqlPunctuator lpar, TdCaseSpecificPhrase caseSpecific, SqlPunctuator rpar, int __filler) : 
            base(default(int))
    {
        _ = InitToken;
        this.Expr = expr;
        this.Lpar = lpar;
        this.CaseSpecific = caseSpecific;
        this.Rpar = rpar;
    }
    
    [ExcludeFromCodeCoverage]
    internal TdExprCaseSpecific(SqlExpr expr, SqlPunctuator lpar, TdCaseSpecificPhrase caseSpecific, SqlPunctuator rpar, ref LocationInfo locationInfo) : 
            this(ref locationInfo, ((MemberValidation(expr, lpar, caseSpecific, rpar) == true) ? expr : null), lpar, caseSpecific, rpar)
    {
    }
    
    /// <summary>
    /// Assigns the children with a source location and sets the error flag to false. Only the
    /// validating internal overload calls it here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdExprCaseSpecific(ref LocationInfo locationInfo, SqlExpr expr, SqlPunctuator lpar, TdCaseSpecificPhrase caseSpecific, SqlPunctuator rpar) : 
            base(ref locationInfo, false)
    {
        _ = InitToken;
        this.Expr = expr;
        this.Lpar = lpar;
        this.CaseSpecific = caseSpecific;
        this.Rpar = rpar;
    }
    
    /// <summary>
    /// These constructors create error nodes from a location, a text sequence or a single atom. All
    /// four children stay null in them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdExprCaseSpecific(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
        _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdExprCaseSpecific(Sequence<PlainAtom> text) : 
            base(text)
    {
        _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdExprCaseSpecific(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
        _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected TdExprCaseSpecific(PlainAtom node) : 
            base(node)
    {
        _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return TdConstants.ExprCaseSpecific;
        }
    }
    
    /// <summary>
    /// Maps index 0 to 3 to Expr, Lpar, CaseSpecific and Rpar. Any other index throws, which
    /// matches SlotCount of 4.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(this.Expr);
            case 1:
                return slot.Fill(this.Lpar);
            case 2:
                return slot.Fill(this.CaseSpecific);
            case 3:
                return slot.Fill(this.Rpar);
            default:
                throw new System.ArgumentException(@"Index out of bounds");
        }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 4;
        }
    }
    private static TdExprCaseSpecific.NodeFactory? factory;
    
    [ExcludeFromCodeCoverage]
    public static Factory<TdExprCaseSpecific, TdExprCaseSpecific.Builder> Factory
    {
        get
        {
            // Creates the factory on the first read, then returns the same instance.
            return (factory ??= new TdExprCaseSpecific.NodeFactory());
        }
    }
    
    /// <summary>
    /// Null arguments keep the current Expr or CaseSpecific, and the parentheses are reused either
    /// way. For example, Copy(caseSpecific: p) gives a node with this.Expr, this.Lpar, p and
    /// this.Rpar, which TrackCopy then records.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdExprCaseSpecific Copy(SqlExpr expr = null, TdCaseSpecificPhrase caseSpecific = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        TdExprCaseSpecific copy = TdEmit.Instance.CreateExprCaseSpecific((expr ?? this.Expr), this.Lpar, (caseSpecific ?? this.CaseSpecific), this.Rpar);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Runs all four children through the replacer context, including both punctuators, and
        // creates a new node from the results.
        return TdEmit.Instance.CreateExprCaseSpecific(ctx.Apply(this.Expr), ctx.Apply(this.Lpar), ctx.Apply(this.CaseSpecific), ctx.Apply(this.Rpar));
    }
    /// <summary>
    /// The serialization key for this node type, returned by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723624042609L;
    
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get
        {
            return TdLanguageServices.Instance;
        }
    }
    
    static TdExprCaseSpecific()
    {
        InitToken = TdLanguageServices.InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdExprCaseSpecific, TdExprCaseSpecific.Builder>
    {
        
        protected override TdExprCaseSpecific CreateErrorNode(ref LocationInfo location)
        {
            return new TdExprCaseSpecific(ref location);
        }
        
        protected override TdExprCaseSpecific CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdExprCaseSpecific(text);
        }
        
        public override TdExprCaseSpecific.Builder CreateBuilder(TdExprCaseSpecific node)
        {
            return new TdExprCaseSpecific.Builder(node);
        }
    }
    
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdExprCaseSpecific>
    {
        
        public override long Key
        {
            get
            {
                return TdExprCaseSpecific.uniqueKey;
            }
        }
        
        /// <summary>
        /// Writes the children in slot order. CreateObject reads them back with casts in exactly
        /// this order, so the two must change together.
        /// </summary>
        protected override void WriteChildren(TdExprCaseSpecific node, SerializerContext ctx)
        {
            ctx.Write(node.Expr);
            ctx.Write(node.Lpar);
            ctx.Write(node.CaseSpecific);
            ctx.Write(node.Rpar);
        }
        
        protected override TdExprCaseSpecific CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, so values read back here skip the null validation.
            return new TdExprCaseSpecific(((SqlExpr)(ctx.Read())), ((SqlPunctuator)(ctx.Read())), ((TdCaseSpecificPhrase)(ctx.Read())), ((SqlPunctuator)(ctx.Read())), 0);
        }
    }
    
    /// <summary>
    /// Exposes only Expr and CaseSpecific for editing. The punctuators come from Origin through
    /// Copy, and they are not passed to TdEmit.Instance.ExprCaseSpecific when building from
    /// scratch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdExprCaseSpecific>
    {
        private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> expr;
        
        private Zenletia.Common.AST.BaseBuilder.Member<TdCaseSpecificPhrase> caseSpecific;
        
        public Builder(TdExprCaseSpecific origin = null) : 
                base(origin)
        {
            // Seeds both editable members from an existing node, so a build with no edits keeps
            // them.
            if ((origin is not null))
            {
                this.expr.Value = origin.Expr;
                this.caseSpecific.Value = origin.CaseSpecific;
            };
        }
        
        public override int TypeId
        {
            get
            {
                return TdConstants.ExprCaseSpecific;
            }
        }
        
        public SqlExpr Expr
        {
            get
            {
                return this.expr.Value;
            }
            set
            {
                // Rejects null with an ArgumentNullException, leaving the member unchanged.
                this.expr.SetValue(((value is null) ? throw new System.ArgumentNullException(nameof(value), @"Expr value can't be null.") : value), this);
            }
        }
        
        private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlExpr, TdExprCaseSpecific.Builder> exprAccessor;
        
        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)(this)).GetBuilder(factory, ref this.expr);
        }
        
        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
        {
            this.expr.SetBuilder(builder, this);
        }
        
        public Zenletia.Common.AST.MemberProxy<SqlExpr> GetExprSlot()
        {
            // The ref accessor for the expr field is created once and cached statically, then
            // shared by every builder's proxy.
            return CreateMemberProxy(this, TdExprCaseSpecific.Builder.exprAccessor ??= (static builder => ref builder.expr));
        }
        
        public TdCaseSpecificPhrase CaseSpecific
        {
            get
            {
                return this.caseSpecific.Value;
            }
            set
            {
                // Null is rejected here in the same way as for Expr.
                this.caseSpecific.SetValue(((value is null) ? throw new System.ArgumentNullException(nameof(value), @"CaseSpecific value can't be null.") : value), this);
            }
        }
        
        private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<TdCaseSpecificPhrase, TdExprCaseSpecific.Builder> caseSpecificAccessor;
        
        public TBuilder GetCaseSpecificBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdCaseSpecificPhrase where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)(this)).GetBuilder(factory, ref this.caseSpecific);
        }
        
        public void SetCaseSpecificBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdCaseSpecificPhrase
        {
            this.caseSpecific.SetBuilder(builder, this);
        }
        
        public Zenletia.Common.AST.MemberProxy<TdCaseSpecificPhrase> GetCaseSpecificSlot()
        {
            return CreateMemberProxy(this, TdExprCaseSpecific.Builder.caseSpecificAccessor ??= (static builder => ref builder.caseSpecific));
        }
        
        /// <summary>
        /// If an origin exists, the result is a copy of it that keeps its parentheses and copy
        /// tracking. Otherwise a new node is emitted from the two members and Comments. An
        /// ArgumentNullException from that emission is rethrown as this builder's missing-member
        /// exception.
        /// </summary>
        protected override TdExprCaseSpecific BuildImpl()
        {
            if ((this.Origin is not null))
            {
                return this.Origin.Copy(this.expr.GetValue(), this.caseSpecific.GetValue(), this.CopyTrackerToken);
            };
            try
            {
                return TdEmit.Instance.ExprCaseSpecific(this.expr.GetValue(), this.caseSpecific.GetValue(), this.Comments);
            }
            catch (System.ArgumentNullException e)
            {
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
