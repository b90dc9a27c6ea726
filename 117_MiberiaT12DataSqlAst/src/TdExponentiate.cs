/*
 * Holds an exponentiation expression as an immutable syntax-tree node with four children: a left
 * operand, two operator tokens, and a right operand. Public constructors validate the children.
 * Protected constructors assign them without checks, or build error nodes that have no children.
 * Tree walking reads the children through GetSlot, rewriting goes through Copy and Replace,
 * serialization goes through the nested Serializer, and editing goes through the nested Builder.
 * Copy, Replace and Builder create their new nodes through TdEmit.Instance.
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
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common;

[CategoryAttribute(@"Operator", true, false), GrammarElementAttribute(@"**", true, false)]
public class TdExponentiate : SqlExpr, IT12DataAst
{
    
    /// <summary>
    /// Left operand. Its slot index is 0, and it is the first value serialized.
    /// </summary>
    public readonly SqlExpr Left;
    
    /// <summary>
    /// First of the two operator tokens, at slot 1. Copy and Builder carry it over unchanged from
    /// the node they start from.
    /// </summary>
    public readonly TdOperator Exponentiate;
    
    /// <summary>
    /// Second operator token, at slot 2. It is also never replaced by Copy or Builder.
    /// </summary>
    public readonly TdOperator Exponentiate2;
    
    /// <summary>
    /// Right operand. Its slot index is 3, and it is the last value serialized.
    /// </summary>
    public readonly SqlExpr Right;
    
    public const string NodeName = @"Exponentiate";
    
    /// <summary>
    /// Set by the static constructor from TdLanguageServices.InitToken. Every instance constructor
    /// reads it and discards the value.
    /// </summary>
    private static readonly new Nil InitToken;
    /// <summary>
    /// Reports unary precedence for this node, rather than a binary level.
    /// </summary>
    protected override Precedence Precedence
    {
        get
        {
            return Precedence.Unary;
        }
    }
    
    /// <summary>
    /// Runs MemberValidation inside the constructor-chain argument, so a null child throws before
    /// any field is assigned. The validated arguments are then passed on to the filler overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdExponentiate(SqlExpr left, TdOperator exponentiate, TdOperator exponentiate2, SqlExpr right) : 
            this(((MemberValidation(left, exponentiate, exponentiate2, right) == true) ? left : null), exponentiate, exponentiate2, right, 0)
    {
    }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr left, TdOperator exponentiate, TdOperator exponentiate2, SqlExpr right)
    {
        // Finds the first null child in the order Left, Exponentiate, Exponentiate2, Right. For
        // example, if both Left and Right are null, the exception names only "Left".
        var checkResult = ((left is null) ? @"Left" : ((exponentiate is null) ? @"Exponentiate" : ((exponentiate2 is null) ? @"Exponentiate2" : ((right is null) ? @"Right" : null))));
        if ((checkResult is not null))
        {
            throw new System.ArgumentNullException(checkResult, @"TdExponentiate must not contain null members.");
        };
        return true;
    }
    
    /// <summary>
    /// The unused int parameter gives this field-assigning overload its own signature. It skips
    /// validation and has no location information. The internal constructor and
    /// Serializer.CreateObject both use it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdExponentiate(SqlExpr left, TdOperator exponentiate, TdOperator exponentiate2, SqlExpr right, int __filler) : 
            base(default(int))
    {
        _ = InitToken;
        this.Left = left;
        this.Exponentiate = exponentiate;
        this.Exponentiate2 = exponentiate2;
        this.Right = right;
    }
    
    [ExcludeFromCodeCoverage]
    internal TdExponentiate(SqlExpr left, TdOperator exponentiate, TdOperator exponentiate2, SqlExpr right, ref LocationInfo locationInfo) : 
            this(ref locationInfo, ((MemberValidation(left, exponentiate, exponentiate2, right) == true) ? left : null), exponentiate, exponentiate2, right)
    {
    }
    
    /// <summary>
    /// Assigns the children with a source location and marks the node as not an error. The internal
    /// overload above validates the children before calling it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdExponentiate(ref LocationInfo locationInfo, SqlExpr left, TdOperator exponentiate, TdOperator exponentiate2, SqlExpr right) : 
            base(ref locationInfo, false)
    {
        _ = InitToken;
        this.Left = left;
        this.Exponentiate = exponentiate;
        this.Exponentiate2 = exponentiate2;
        this.Right = right;
    }
    
    /// <summary>
    /// Error-node constructors leave all four children null. GetSlot then hands those nulls to
    /// slot.Fill.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdExponentiate(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
        _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdExponentiate(Sequence<PlainAtom> text) : 
            base(text)
    {
        _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdExponentiate(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
        _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected TdExponentiate(PlainAtom node) : 
            base(node)
    {
        _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return TdConstants.Exponentiate;
        }
    }
    
    /// <summary>
    /// Index 0 is Left, 1 is Exponentiate, 2 is Exponentiate2 and 3 is Right, in source order. Any
    /// index outside 0 to 3 throws, so SlotCount must stay at 4.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(this.Left);
            case 1:
                return slot.Fill(this.Exponentiate);
            case 2:
                return slot.Fill(this.Exponentiate2);
            case 3:
                return slot.Fill(this.Right);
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
    private static TdExponentiate.NodeFactory? factory;
    
    [ExcludeFromCodeCoverage]
    public static Factory<TdExponentiate, TdExponentiate.Builder> Factory
    {
        get
        {
            // The factory is created on the first read and reused after that.
            return (factory ??= new TdExponentiate.NodeFactory());
        }
    }
    
    /// <summary>
    /// A null argument keeps the current child. For example, Copy(right: x) builds a node with
    /// this.Left, both current operator tokens, and x. The copy is then recorded through TrackCopy
    /// with the given token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdExponentiate Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        TdExponentiate copy = TdEmit.Instance.CreateExponentiate((left ?? this.Left), this.Exponentiate, this.Exponentiate2, (right ?? this.Right));
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Passes each of the four children through the replacer context, then builds a new node
        // from the results.
        return TdEmit.Instance.CreateExponentiate(ctx.Apply(this.Left), ctx.Apply(this.Exponentiate), ctx.Apply(this.Exponentiate2), ctx.Apply(this.Right));
    }
    /// <summary>
    /// Identifies this node type in serialized data. Serializer.Key returns this value.
    /// </summary>
    private const long uniqueKey = 639276723624041397L;
    
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get
        {
            return TdLanguageServices.Instance;
        }
    }
    
    static TdExponentiate()
    {
        InitToken = TdLanguageServices.InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdExponentiate, TdExponentiate.Builder>
    {
        
        protected override TdExponentiate CreateErrorNode(ref LocationInfo location)
        {
            return new TdExponentiate(ref location);
        }
        
        protected override TdExponentiate CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdExponentiate(text);
        }
        
        public override TdExponentiate.Builder CreateBuilder(TdExponentiate node)
        {
            return new TdExponentiate.Builder(node);
        }
    }
    
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdExponentiate>
    {
        
        public override long Key
        {
            get
            {
                return TdExponentiate.uniqueKey;
            }
        }
        
        /// <summary>
        /// Writes the children in slot order. CreateObject must read them back in this same order
        /// and with matching types.
        /// </summary>
        protected override void WriteChildren(TdExponentiate node, SerializerContext ctx)
        {
            ctx.Write(node.Left);
            ctx.Write(node.Exponentiate);
            ctx.Write(node.Exponentiate2);
            ctx.Write(node.Right);
        }
        
        protected override TdExponentiate CreateObject(SerializerContext ctx)
        {
            // Rebuilds the node through the filler constructor, which runs no null check on the
            // values read.
            return new TdExponentiate(((SqlExpr)(ctx.Read())), ((TdOperator)(ctx.Read())), ((TdOperator)(ctx.Read())), ((SqlExpr)(ctx.Read())), 0);
        }
    }
    
    /// <summary>
    /// Only the two operands can be edited. The operator tokens come from Origin through Copy, and
    /// they are not passed to TdEmit.Instance.Exponentiate when there is no origin.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdExponentiate>
    {
        private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> left;
        
        private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> right;
        
        public Builder(TdExponentiate origin = null) : 
                base(origin)
        {
            // Starting from an existing node seeds both operands from that node, so a build
            // without further changes reproduces them.
            if ((origin is not null))
            {
                this.left.Value = origin.Left;
                this.right.Value = origin.Right;
            };
        }
        
        public override int TypeId
        {
            get
            {
                return TdConstants.Exponentiate;
            }
        }
        
        public SqlExpr Left
        {
            get
            {
                return this.left.Value;
            }
            set
            {
                // A null assignment throws here, before the member is changed.
                this.left.SetValue(((value is null) ? throw new System.ArgumentNullException(nameof(value), @"Left value can't be null.") : value), this);
            }
        }
        
        private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlExpr, TdExponentiate.Builder> leftAccessor;
        
        public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)(this)).GetBuilder(factory, ref this.left);
        }
        
        public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
        {
            this.left.SetBuilder(builder, this);
        }
        
        public Zenletia.Common.AST.MemberProxy<SqlExpr> GetLeftSlot()
        {
            // The ref accessor to the left field is made once and cached in a static field. All
            // builders then share it for their member proxies.
            return CreateMemberProxy(this, TdExponentiate.Builder.leftAccessor ??= (static builder => ref builder.left));
        }
        
        public SqlExpr Right
        {
            get
            {
                return this.right.Value;
            }
            set
            {
                this.right.SetValue(((value is null) ? throw new System.ArgumentNullException(nameof(value), @"Right value can't be null.") : value), this);
            }
        }
        
        private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlExpr, TdExponentiate.Builder> rightAccessor;
        
        public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)(this)).GetBuilder(factory, ref this.right);
        }
        
        public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
        {
            this.right.SetBuilder(builder, this);
        }
        
        public Zenletia.Common.AST.MemberProxy<SqlExpr> GetRightSlot()
        {
            return CreateMemberProxy(this, TdExponentiate.Builder.rightAccessor ??= (static builder => ref builder.right));
        }
        
        /// <summary>
        /// With an origin, this copies the origin node and keeps its operator tokens and copy
        /// tracking. Without one, it emits a new node from the operands and the collected Comments.
        /// An ArgumentNullException raised during emission is turned into this builder's
        /// missing-member exception.
        /// </summary>
        protected override TdExponentiate BuildImpl()
        {
            if ((this.Origin is not null))
            {
                return this.Origin.Copy(this.left.GetValue(), this.right.GetValue(), this.CopyTrackerToken);
            };
            try
            {
                return TdEmit.Instance.Exponentiate(this.left.GetValue(), this.right.GetValue(), this.Comments);
            }
            catch (System.ArgumentNullException e)
            {
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
