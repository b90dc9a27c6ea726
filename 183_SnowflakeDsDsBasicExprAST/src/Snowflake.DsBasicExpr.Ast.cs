using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
#pragma warning disable 1591

    namespace Snowflake.Ds.DsBasicExpr.AST {


using Snowflake.Ds.DsBasicExpr;

/// <remarks>
/// This class represents the "SubstringAccess" grammar node, which is a child of the
/// "Expression" grammar node and has the following model:
///  'SubstringAccess -> -Expression -Lbrack -Indices -Rbrack'
/// 
/// This class can represent AST Expression nodes only when the matched rule is one of
/// the following alternatives:
///   'SubstringAccess -> -Expression -Lbrack -Indices -Rbrack'
/// </remarks>
    public class DsBasicExprSubstringAccess : DsBasicExprExpression
    {
        public readonly DsBasicExprExpression Str;
        public readonly DsBasicExprPunctuator Lbrack;
        public readonly Sequence<DsBasicExprExpression, DsBasicExprComma> Indices;
        public readonly DsBasicExprPunctuator Rbrack;
    public const string NodeName = "SubstringAccess";

    /// <summary>
    /// Node factory instance.
    /// It is created on first use of the Factory property.
    /// </summary>
    private static NodeFactory factory;


    /// <summary>
    /// This key identifies the node type in serialized data, so it must stay unique among
    /// serializer delegates and unchanged once data has been written with it.
    /// </summary>
    private const long uniqueKey = 639276723402016313L;

// ----------  New constructors -------------------------------

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DsBasicExprSubstringAccess(DsBasicExprExpression str, DsBasicExprPunctuator lbrack, Sequence<DsBasicExprExpression, DsBasicExprComma> indices, DsBasicExprPunctuator rbrack): 
            this((MemberValidation(str, lbrack, indices, rbrack) ? str : null), lbrack, indices, rbrack, 0)
        {
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(DsBasicExprExpression str, DsBasicExprPunctuator lbrack, Sequence<DsBasicExprExpression, DsBasicExprComma> indices, DsBasicExprPunctuator rbrack)
        {
            // Every child is required; the first null found in declaration order is the one
            // reported, so a node missing both Str and Rbrack reports "Str".
            string paramName = (str == null) ? "Str"
                : (lbrack == null) ? "Lbrack"
                : (indices == null) ? "Indices"
                : (rbrack == null) ? "Rbrack"
                : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "DsBasicExprSubstringAccess must not contain null members.");
            }
            // The true result only lets this check sit inside a constructor-initializer
            // expression; on failure it throws rather than returning false.
            return true;
        }

    /// <summary>
    /// This overload does no null checks. Callers that reach it, such as the serializer, must
    /// supply complete children themselves.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsBasicExprSubstringAccess(DsBasicExprExpression str, DsBasicExprPunctuator lbrack, Sequence<DsBasicExprExpression, DsBasicExprComma> indices, DsBasicExprPunctuator rbrack, int __filler) : base(0)
        {
            Str = str;
            Lbrack = lbrack;
            Indices = indices;
            Rbrack = rbrack;
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DsBasicExprSubstringAccess(DsBasicExprExpression str, DsBasicExprPunctuator lbrack, Sequence<DsBasicExprExpression, DsBasicExprComma> indices, DsBasicExprPunctuator rbrack, ref LocationInfo locationInfo) :
             this(ref locationInfo, (MemberValidation(str, lbrack, indices, rbrack) ? str : null), lbrack, indices, rbrack)
        { 
        }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsBasicExprSubstringAccess(ref LocationInfo locationInfo, DsBasicExprExpression str, DsBasicExprPunctuator lbrack, Sequence<DsBasicExprExpression, DsBasicExprComma> indices, DsBasicExprPunctuator rbrack) 
            : base(ref locationInfo, isError: false)
        {
            Str = str;
            Lbrack = lbrack;
            Indices = indices;
            Rbrack = rbrack;
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsBasicExprSubstringAccess(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

    /// <summary>
    /// Error-node constructors leave all members null. Code walking the tree must allow for this
    /// rather than rely on the non-null rule enforced above.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
           protected internal DsBasicExprSubstringAccess(Sequence<PlainAtom> text) : base(text)
        {
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
           protected internal DsBasicExprSubstringAccess(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
           protected DsBasicExprSubstringAccess(PlainAtom node) : base(node)
        {
        }

// ----------  CodeGraph Implementation -----------------------

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return DsBasicExprConstants.SubstringAccess; }
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot indices follow the grammar order Str, Lbrack, Indices, Rbrack and must agree with
        // SlotCount. The Indices slot is filled by the sequence itself rather than by slot.Fill.
        switch (index)
        {
            case 0: return slot.Fill(Str);
            case 1: return slot.Fill(Lbrack);
            case 2: return Indices.Fill(ref slot);
            case 3: return slot.Fill(Rbrack);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases handled in GetSlot. Any index from this count upward throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<DsBasicExprSubstringAccess, Builder> Factory
    {
        // Lazy creation without locking: concurrent first calls may each build a NodeFactory, and
        // the last write wins.
        get { return factory ?? (factory = new NodeFactory()); }
    }
// ----------  Copy Method ------------------------------------

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public DsBasicExprSubstringAccess Copy(DsBasicExprExpression str = null, Sequence<DsBasicExprExpression, DsBasicExprComma> indices = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current child, so Copy cannot be used to clear a member. The
        // brackets are always reused because they cannot be replaced through Copy.
        var __copy = DsBasicExprEmit.Instance.CreateSubstringAccess(str ?? this.Str, this.Lbrack, indices ?? this.Indices, this.Rbrack);
        TrackCopy(__copy, trackerTokenSource);
        return __copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
    {
        // Every child, brackets included, passes through the replacer. The new node is built by
        // the emitter, so the result is a fresh node.
        return DsBasicExprEmit.Instance.CreateSubstringAccess(ctx.Apply(this.Str), ctx.Apply(this.Lbrack), ctx.Apply(this.Indices), ctx.Apply(this.Rbrack));
    }    

// ----------  Node Factory Class -----------------------------

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<DsBasicExprSubstringAccess, Builder>
    {
        protected override DsBasicExprSubstringAccess CreateErrorNode(ref LocationInfo location)
        {
            // Error nodes built from a location pass isError true to the base class and leave
            // every child null.
            return new DsBasicExprSubstringAccess(ref location);
        }

        protected override DsBasicExprSubstringAccess CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new DsBasicExprSubstringAccess(text);
        }

        public override Builder CreateBuilder(DsBasicExprSubstringAccess node)
        {
            return new Builder(node);
        }
    }

// ----------  Serializer Class -----------------------------

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<DsBasicExprSubstringAccess>
    {
        /// <summary>
        /// Serializer delegates are found through the MEF Export above and told apart by this key.
        /// </summary>
        public override long Key
        {
            get { return DsBasicExprSubstringAccess.uniqueKey; }
        }

        /// <summary>
        /// Children are written in slot order. Indices goes through the sequence's own Serialize
        /// rather than ctx.Write, which is why CreateObject reads it with Sequence.Read.
        /// </summary>
        protected override void WriteChildren(DsBasicExprSubstringAccess node, SerializerContext ctx)
        {
            ctx.Write(node.Str);
            ctx.Write(node.Lbrack);
            node.Indices.Serialize(ctx);
            ctx.Write(node.Rbrack);
        }

        /// <summary>
        /// The reads must match WriteChildren in order and kind: three ctx.Read calls around
        /// Sequence.Read for Indices. Reordering either side breaks existing serialized data. This
        /// path uses the unvalidated constructor, so null children read back are kept as they are.
        /// </summary>
        protected override DsBasicExprSubstringAccess CreateObject(SerializerContext ctx)
        {
            return new DsBasicExprSubstringAccess(
                (DsBasicExprExpression)ctx.Read(), 
                (DsBasicExprPunctuator)ctx.Read(),
                Sequence<DsBasicExprExpression, DsBasicExprComma>.Read(ctx),
                (DsBasicExprPunctuator)ctx.Read(), 0);
        }
    }
// ----------  Builder Class -----------------------------

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<DsBasicExprSubstringAccess>
    {
      private Member<DsBasicExprExpression> str;
      private Sequence<DsBasicExprExpression, DsBasicExprComma> indices;
      private SequenceBuilder<DsBasicExprExpression, DsBasicExprComma> indicesBuilder;

      /// <summary>
      /// When seeded from an origin, only the replaceable members, Str and Indices, are captured.
      /// The brackets come from the origin again when the node is built.
      /// </summary>
      public Builder(DsBasicExprSubstringAccess origin = null) : base(origin)
      {
        if (origin != null)
        {
          this.str.Value = origin.Str;
          this.indices = origin.Indices;
        }
      }

      public override int TypeId
      {
        get { return DsBasicExprConstants.SubstringAccess; }
      }

      public DsBasicExprExpression Str
      {
        get { return this.str.Value; }
        set 
        { 
           // A null assignment is rejected here so that a missing Str shows up at the assignment
           // rather than at Build.
           this.str.SetValue( value ?? throw new ArgumentNullException("value", "Str value can't be null."), this); 
        }
      }

    /// <summary>
    /// Convenient method intended to be used in conjunction with ITranslationRule.Translate(TBuilder, DsBasicExprExpression)
    /// to perform translations of members capturing their effective builders (if any).
    /// You can use this method in pair with Translate(SourceBuilder, T) in order to perform subrule's TBuilder.OfT.Translate() products to be assigned b parent rule's TBuilder.OfT members.
    /// 
    /// RETURN VALUE IS NULL SAFE: 
    /// If the member's value is null, then the second parameter of Translate(TBuilder, T) (i.e. TNode node) has
    /// an actual reference null.
    /// 
    /// If you need to use ITranslationRule.Translate(DsBasicExprExpression) use the Str property instead.
    /// </summary>
        public TBuilder GetStrBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DsBasicExprExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
        { 
          return GetBuilder<DsBasicExprExpression, TNode, TBuilder>(factory, ref this.str);
        }

    /// <summary>
    /// Convenient method intended to create a NEW BUILDER of type TExpression and assign it to the member.
    /// 
    /// INTENTION: USE THIS METHOD ONLY WHEN THE AST NODE INPUT OBJECT THAT HAS THE MEMBER VALUE CAN'T BE MODIFIED.
    /// IN THIS WAY BUILDER MUST BE CREATED FROM VALUE AND ASSIGNED INSTEAD OF val.Value at the input object.
    /// </summary>
        public void SetStrBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DsBasicExprExpression
        {
            this.str.SetBuilder(builder, this);
        }

    /// <summary>
    /// Returns a proxy that gives access to the Str member of this builder.
    /// </summary>
        public MemberProxy<DsBasicExprExpression> GetStrSlot()
        {
            return CreateMemberProxy<Builder, DsBasicExprExpression>(this, a => ref a.str);
        }


      /// <summary>
      /// The sequence builder is made on first access from the current Indices and cached until
      /// Indices is set again.
      /// </summary>
      public SequenceBuilder<DsBasicExprExpression, DsBasicExprComma> IndicesBuilder
      {
        get
        {
          return(indicesBuilder ?? (indicesBuilder = this.CreateSequenceBuilder<DsBasicExprExpression, DsBasicExprComma>(indices)));
        }
      }

      public Sequence<DsBasicExprExpression, DsBasicExprComma> Indices
      {
        get { return this.indices; }
        set 
        {
          // Assigning Indices throws away any cached IndicesBuilder, so edits made through the old
          // builder are lost. Read IndicesBuilder again after setting Indices.
          this.indices = value;
          SetModified();
          indicesBuilder = default;
        }
      }

  #region Factories

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override DsBasicExprSubstringAccess BuildImpl()
      {
         // With an origin, the node is rebuilt by copying it. Members left unset fall back to the
         // origin's values through the null handling in Copy.
         if (Origin != null)
         {
           return Origin.Copy(
               str.GetValue(), 
               (indicesBuilder?.Build()) ?? indices, 
               CopyTrackerToken); 
         }
      
         // Without an origin every member must be set. The emitter's ArgumentNullException is
         // turned into the builder's missing-member error.
         try
         { 
           // The brackets are not passed in here; the emitter has to supply them.
           return DsBasicExprEmit.Instance.SubstringAccess(
               str.GetValue(), 
               (indicesBuilder?.Build()) ?? indices, 
               this.Comments);
         }
         catch (ArgumentNullException ex)
         {
           throw GetMissingMemberException(ex);
         }
      }
  #endregion

    }
  // ----------  End of DsBasicExprSubstringAccess Class  -------
    }
}

namespace Snowflake.Ds.DsBasicExpr.AST {

using Snowflake.Ds.DsBasicExpr;

/// <remarks>
/// This class represents the "UnaryExpr" grammar node, which is a child of the
/// "Expression" grammar node and has the following model:
///  'UnaryExpr -> -Operator -Expression'
/// 
/// This class can represent AST Expression nodes only when the matched rule is one of
/// the following alternatives:
///   'UnaryExpr -> -Operator -Expression'
/// </remarks>
    public class DsBasicExprUnaryExpr : DsBasicExprExpression
    {
        public readonly DsBasicExprOperator Operator;
        public readonly DsBasicExprExpression Expr;
    public const string NodeName = "UnaryExpr";

    /// <summary>
    /// Node factory instance.
    /// It is created on first use of the Factory property.
    /// </summary>
    private static NodeFactory factory;


    /// <summary>
    /// This is the serialization identity of UnaryExpr and must not collide with any other node's
    /// key or change after data exists.
    /// </summary>
    private const long uniqueKey = 639276723402018146L;

// ----------  New constructors -------------------------------

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DsBasicExprUnaryExpr(DsBasicExprOperator @operator, DsBasicExprExpression expr): 
            this((MemberValidation(@operator, expr) ? @operator : null), expr, 0)
        {
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(DsBasicExprOperator @operator, DsBasicExprExpression expr)
        {
            // The operator is checked first, so if both members are null the exception names
            // "Operator".
            string paramName = (@operator == null) ? "Operator"
                : (expr == null) ? "Expr"
                : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "DsBasicExprUnaryExpr must not contain null members.");
            }
            return true;
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsBasicExprUnaryExpr(DsBasicExprOperator @operator, DsBasicExprExpression expr, int __filler) : base(0)
        {
            this.Operator = @operator;
            Expr = expr;
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DsBasicExprUnaryExpr(DsBasicExprOperator @operator, DsBasicExprExpression expr, ref LocationInfo locationInfo) :
             this(ref locationInfo, (MemberValidation(@operator, expr) ? @operator : null), expr)
        { 
        }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsBasicExprUnaryExpr(ref LocationInfo locationInfo, DsBasicExprOperator @operator, DsBasicExprExpression expr) 
            : base(ref locationInfo, isError: false)
        {
            this.Operator = @operator;
            Expr = expr;
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsBasicExprUnaryExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
           protected internal DsBasicExprUnaryExpr(Sequence<PlainAtom> text) : base(text)
        {
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
           protected internal DsBasicExprUnaryExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
           protected DsBasicExprUnaryExpr(PlainAtom node) : base(node)
        {
        }

// ----------  CodeGraph Implementation -----------------------

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return DsBasicExprConstants.UnaryExpr; }
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is the operator and slot 1 the operand, matching SlotCount 2 and the serializer's
        // order.
        switch (index)
        {
            case 0: return slot.Fill(this.Operator);
            case 1: return slot.Fill(Expr);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<DsBasicExprUnaryExpr, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }
// ----------  Copy Method ------------------------------------

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public DsBasicExprUnaryExpr Copy(DsBasicExprExpression expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The operator is always taken from this node; only the operand can be swapped, and
        // passing null keeps the existing one.
        var __copy = DsBasicExprEmit.Instance.CreateUnaryExpr(this.Operator, expr ?? this.Expr);
        TrackCopy(__copy, trackerTokenSource);
        return __copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
    {
        // Both operator and operand pass through the replacer, unlike Copy, which can change only
        // the operand.
        return DsBasicExprEmit.Instance.CreateUnaryExpr(ctx.Apply(this.Operator), ctx.Apply(this.Expr));
    }    

// ----------  Node Factory Class -----------------------------

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<DsBasicExprUnaryExpr, Builder>
    {
        protected override DsBasicExprUnaryExpr CreateErrorNode(ref LocationInfo location)
        {
            return new DsBasicExprUnaryExpr(ref location);
        }

        protected override DsBasicExprUnaryExpr CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new DsBasicExprUnaryExpr(text);
        }

        public override Builder CreateBuilder(DsBasicExprUnaryExpr node)
        {
            return new Builder(node);
        }
    }

// ----------  Serializer Class -----------------------------

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<DsBasicExprUnaryExpr>
    {
        public override long Key
        {
            get { return DsBasicExprUnaryExpr.uniqueKey; }
        }

        protected override void WriteChildren(DsBasicExprUnaryExpr node, SerializerContext ctx)
        {
            ctx.Write(node.Operator);
            ctx.Write(node.Expr);
        }

        /// <summary>
        /// The two reads must follow the Operator-then-Expr order used in WriteChildren. The
        /// unvalidated constructor keeps whatever is read.
        /// </summary>
        protected override DsBasicExprUnaryExpr CreateObject(SerializerContext ctx)
        {
            return new DsBasicExprUnaryExpr(
                (DsBasicExprOperator)ctx.Read(), 
                (DsBasicExprExpression)ctx.Read(), 0);
        }
    }
// ----------  Builder Class -----------------------------

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<DsBasicExprUnaryExpr>
    {
      private Member<DsBasicExprExpression> expr;

      /// <summary>
      /// Only Expr is editable in this builder. The operator is always reused from the origin when
      /// there is one.
      /// </summary>
      public Builder(DsBasicExprUnaryExpr origin = null) : base(origin)
      {
        if (origin != null)
        {
          this.expr.Value = origin.Expr;
        }
      }

      public override int TypeId
      {
        get { return DsBasicExprConstants.UnaryExpr; }
      }

      public DsBasicExprExpression Expr
      {
        get { return this.expr.Value; }
        set 
        { 
           this.expr.SetValue( value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); 
        }
      }

    /// <summary>
    /// Convenient method intended to be used in conjunction with ITranslationRule.Translate(TBuilder, DsBasicExprExpression)
    /// to perform translations of members capturing their effective builders (if any).
    /// You can use this method in pair with Translate(SourceBuilder, T) in order to perform subrule's TBuilder.OfT.Translate() products to be assigned b parent rule's TBuilder.OfT members.
    /// 
    /// RETURN VALUE IS NULL SAFE: 
    /// If the member's value is null, then the second parameter of Translate(TBuilder, T) (i.e. TNode node) has
    /// an actual reference null.
    /// 
    /// If you need to use ITranslationRule.Translate(DsBasicExprExpression) use the Expr property instead.
    /// </summary>
        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DsBasicExprExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
        { 
          return GetBuilder<DsBasicExprExpression, TNode, TBuilder>(factory, ref this.expr);
        }

    /// <summary>
    /// Convenient method intended to create a NEW BUILDER of type TExpression and assign it to the member.
    /// 
    /// INTENTION: USE THIS METHOD ONLY WHEN THE AST NODE INPUT OBJECT THAT HAS THE MEMBER VALUE CAN'T BE MODIFIED.
    /// IN THIS WAY BUILDER MUST BE CREATED FROM VALUE AND ASSIGNED INSTEAD OF val.Value at the input object.
    /// </summary>
        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DsBasicExprExpression
        {
            this.expr.SetBuilder(builder, this);
        }

    /// <summary>
    /// Returns a proxy that gives access to the Expr member of this builder.
    /// </summary>
        public MemberProxy<DsBasicExprExpression> GetExprSlot()
        {
            return CreateMemberProxy<Builder, DsBasicExprExpression>(this, a => ref a.expr);
        }


  #region Factories

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override DsBasicExprUnaryExpr BuildImpl()
      {
         // Without an origin, the operator is never supplied to the emitter here, so the emitter
         // decides it.
         if (Origin != null)
         {
           return Origin.Copy(
               expr.GetValue(), 
               CopyTrackerToken); 
         }
      
         try
         { 
           return DsBasicExprEmit.Instance.UnaryExpr(
               expr.GetValue(), 
               this.Comments);
         }
         catch (ArgumentNullException ex)
         {
           throw GetMissingMemberException(ex);
         }
      }
  #endregion

    }
  // ----------  End of DsBasicExprUnaryExpr Class  -------
    }
}
namespace Snowflake.Ds.DsBasicExpr.AST {
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class DsBasicExprConstants
    {
        /// <summary>
        /// Compound codes 0 to 14 are followed by terminal codes 15 to 20 and then supertype codes
        /// 21 to 23. The Last* markers bound each range, so a new kind must go inside its group and
        /// the later values and markers must move with it.
        /// </summary>
        internal const int
            // These constants represent the AST node types corresponding to compound
            // elements that are directly generated from grammar rules.
            _Prog = 0,
            _AtVariable = 1,
            _BinaryExpr = 2,
            _Call = 3,
            _DynArrayAccess = 4,
            _IdentRef = 5,
            _IfExpression = 6,
            _KeywordBinaryExpr = 7,
            _LiteralExpr = 8,
            _MatchExpr = 9,
            _NestedExpr = 10,
            _Not = 11,
            _NullPredicate = 12,
            _SubstringAccess = 13,
            _UnaryExpr = 14,
            LastCompoundValue = 14,
            // These constants represent the AST node types corresponding to grammar terminal rules.
            _Comma = 15,
            _Ident = 16,
            _Keyword = 17,
            _Literal = 18,
            _Operator = 19,
            _Punctuator = 20,
            _LastLeafValue = 20,
            // The next constants represent AST node supertypes.
            _Atom = 21,
            _Compound = 22,
            _Expression = 23,
            _LastValue = 23;

        /// <summary>
        /// Constant representing the node type code corresponding the grammar node named 'Prog'.
        /// Type codes are defined in [0,14] and can be obtained through node.NodeType property.
        /// </summary>
        public static readonly int Prog = _Prog;

        /// <summary>
        /// Constant representing the node type code corresponding the grammar node named 'AtVariable'.
        /// Type codes are defined in [0,14] and can be obtained through node.NodeType property.
        /// </summary>
        public static readonly int AtVariable = _AtVariable;

        /// <summary>
        /// Constant representing the node type code corresponding the grammar node named 'BinaryExpr'.
        /// Type codes are defined in [0,14] and can be obtained through node.NodeType property.
        /// </summary>
        public static readonly int BinaryExpr = _BinaryExpr;

        /// <summary>
        /// Constant representing the node type code corresponding the grammar node named 'Call'.
        /// Type codes are defined in [0,14] and can be obtained through node.NodeType property.
        /// </summary>
        public static readonly int Call = _Call;

        /// <summary>
        /// Constant representing the node type code corresponding the grammar node named 'DynArrayAccess'.
        /// Type codes are defined in [0,14] and can be obtained through node.NodeType property.
        /// </summary>
        public static readonly int DynArrayAccess = _DynArrayAccess;

        /// <summary>
        /// Constant representing the node type code corresponding the grammar node named 'IdentRef'.
        /// Type codes are defined in [0,14] and can be obtained through node.NodeType property.
        /// </summary>
        public static readonly int IdentRef = _IdentRef;

        /// <summary>
        /// Constant representing the node type code corresponding the grammar node named 'IfExpression'.
        /// Type codes are defined in [0,14] and can be obtained through node.NodeType property.
        /// </summary>
        public static readonly int IfExpression = _IfExpression;

        /// <summary>
        /// Constant representing the node type code corresponding the grammar node named 'KeywordBinaryExpr'.
        /// Type codes are defined in [0,14] and can be obtained through node.NodeType property.
        /// </summary>
        public static readonly int KeywordBinaryExpr = _KeywordBinaryExpr;

        /// <summary>
        /// Constant representing the node type code corresponding the grammar node named 'LiteralExpr'.
        /// Type codes are defined in [0,14] and can be obtained through node.NodeType property.
        /// </summary>
        public static readonly int LiteralExpr = _LiteralExpr;

        /// <summary>
        /// Constant representing the node type code corresponding the grammar node named 'MatchExpr'.
        /// Type codes are defined in [0,14] and can be obtained through node.NodeType property.
        /// </summary>
        public static readonly int MatchExpr = _MatchExpr;

        /// <summary>
        /// Constant representing the node type code corresponding the grammar node named 'NestedExpr'.
        /// Type codes are defined in [0,14] and can be obtained through node.NodeType property.
        /// </summary>
        public static readonly int NestedExpr = _NestedExpr;

        /// <summary>
        /// Constant representing the node type code corresponding the grammar node named 'Not'.
        /// Type codes are defined in [0,14] and can be obtained through node.NodeType property.
        /// </summary>
        public static readonly int Not = _Not;

        /// <summary>
        /// Constant representing the node type code corresponding the grammar node named 'NullPredicate'.
        /// Type codes are defined in [0,14] and can be obtained through node.NodeType property.
        /// </summary>
        public static readonly int NullPredicate = _NullPredicate;

        /// <summary>
        /// Constant representing the node type code corresponding the grammar node named 'SubstringAccess'.
        /// Type codes are defined in [0,14] and can be obtained through node.NodeType property.
        /// </summary>
        public static readonly int SubstringAccess = _SubstringAccess;

        /// <summary>
        /// Constant representing the node type code corresponding the grammar node named 'UnaryExpr'.
        /// Type codes are defined in [0,14] and can be obtained through node.NodeType property.
        /// </summary>
        public static readonly int UnaryExpr = _UnaryExpr;

        /// <summary>
        /// Constants representing the node type codes corresponding to terminal grammar nodes.
        /// Type codes are defined in [15,20] and can be obtained through node.NodeType property.
        /// Terminal node type codes are also used by Atom nodes.
        /// </summary>
        public static readonly int Comma = _Comma;

        public static readonly int Ident = _Ident;

        public static readonly int Keyword = _Keyword;

        public static readonly int Literal = _Literal;

        public static readonly int Operator = _Operator;

        public static readonly int Punctuator = _Punctuator;

        /// <summary>
        /// Constants representing the node type hierachy.
        /// </summary>
        public static readonly int Atom = _Atom;

        public static readonly int Compound = _Compound;

        public static readonly int Expression = _Expression;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class DsBasicExprTaggedConstants
    {
        /// <summary>
        /// With a mask of 0, the OR leaves every code unchanged, so tagged and untagged codes are
        /// currently equal. A nonzero mask must not overlap bits used by codes 0 to 23.
        /// </summary>
        private const int
            // This mask is applied (or) to any of the node type codes
            // defined above in order to get the correspondent code for the node
            // when used from a tagged node context.
            ExtentMask = 0;

        /// <summary>
        /// Tagged constant representing the node type code corresponding the grammar node named 'Prog'.
        /// These type codes should be used when creating tagged nodes through DsBasicExprTaggedEmit class.
        /// </summary>
        public static readonly int Prog = ExtentMask | DsBasicExprConstants.Prog;

        /// <summary>
        /// Tagged constant representing the node type code corresponding the grammar node named 'AtVariable'.
        /// These type codes should be used when creating tagged nodes through DsBasicExprTaggedEmit class.
        /// </summary>
        public static readonly int AtVariable = ExtentMask | DsBasicExprConstants.AtVariable;

        /// <summary>
        /// Tagged constant representing the node type code corresponding the grammar node named 'BinaryExpr'.
        /// These type codes should be used when creating tagged nodes through DsBasicExprTaggedEmit class.
        /// </summary>
        public static readonly int BinaryExpr = ExtentMask | DsBasicExprConstants.BinaryExpr;

        /// <summary>
        /// Tagged constant representing the node type code corresponding the grammar node named 'Call'.
        /// These type codes should be used when creating tagged nodes through DsBasicExprTaggedEmit class.
        /// </summary>
        public static readonly int Call = ExtentMask | DsBasicExprConstants.Call;

        /// <summary>
        /// Tagged constant representing the node type code corresponding the grammar node named 'DynArrayAccess'.
        /// These type codes should be used when creating tagged nodes through DsBasicExprTaggedEmit class.
        /// </summary>
        public static readonly int DynArrayAccess = ExtentMask | DsBasicExprConstants.DynArrayAccess;

        /// <summary>
        /// Tagged constant representing the node type code corresponding the grammar node named 'IdentRef'.
        /// These type codes should be used when creating tagged nodes through DsBasicExprTaggedEmit class.
        /// </summary>
        public static readonly int IdentRef = ExtentMask | DsBasicExprConstants.IdentRef;

        /// <summary>
        /// Tagged constant representing the node type code corresponding the grammar node named 'IfExpression'.
        /// These type codes should be used when creating tagged nodes through DsBasicExprTaggedEmit class.
        /// </summary>
        public static readonly int IfExpression = ExtentMask | DsBasicExprConstants.IfExpression;

        /// <summary>
        /// Tagged constant representing the node type code corresponding the grammar node named 'KeywordBinaryExpr'.
        /// These type codes should be used when creating tagged nodes through DsBasicExprTaggedEmit class.
        /// </summary>
        public static readonly int KeywordBinaryExpr = ExtentMask | DsBasicExprConstants.KeywordBinaryExpr;

        /// <summary>
        /// Tagged constant representing the node type code corresponding the grammar node named 'LiteralExpr'.
        /// These type codes should be used when creating tagged nodes through DsBasicExprTaggedEmit class.
        /// </summary>
        public static readonly int LiteralExpr = ExtentMask | DsBasicExprConstants.LiteralExpr;

        /// <summary>
        /// Tagged constant representing the node type code corresponding the grammar node named 'MatchExpr'.
        /// These type codes should be used when creating tagged nodes through DsBasicExprTaggedEmit class.
        /// </summary>
        public static readonly int MatchExpr = ExtentMask | DsBasicExprConstants.MatchExpr;

        /// <summary>
        /// Tagged constant representing the node type code corresponding the grammar node named 'NestedExpr'.
        /// These type codes should be used when creating tagged nodes through DsBasicExprTaggedEmit class.
        /// </summary>
        public static readonly int NestedExpr = ExtentMask | DsBasicExprConstants.NestedExpr;

        /// <summary>
        /// Tagged constant representing the node type code corresponding the grammar node named 'Not'.
        /// These type codes should be used when creating tagged nodes through DsBasicExprTaggedEmit class.
        /// </summary>
        public static readonly int Not = ExtentMask | DsBasicExprConstants.Not;

        /// <summary>
        /// Tagged constant representing the node type code corresponding the grammar node named 'NullPredicate'.
        /// These type codes should be used when creating tagged nodes through DsBasicExprTaggedEmit class.
        /// </summary>
        public static readonly int NullPredicate = ExtentMask | DsBasicExprConstants.NullPredicate;

        /// <summary>
        /// Tagged constant representing the node type code corresponding the grammar node named 'SubstringAccess'.
        /// These type codes should be used when creating tagged nodes through DsBasicExprTaggedEmit class.
        /// </summary>
        public static readonly int SubstringAccess = ExtentMask | DsBasicExprConstants.SubstringAccess;

        /// <summary>
        /// Tagged constant representing the node type code corresponding the grammar node named 'UnaryExpr'.
        /// These type codes should be used when creating tagged nodes through DsBasicExprTaggedEmit class.
        /// </summary>
        public static readonly int UnaryExpr = ExtentMask | DsBasicExprConstants.UnaryExpr;

        /// <summary>
        /// Tagged constants representing the node type codes corresponding to terminal grammar nodes.
        /// These type codes should be used when creating tagged nodes through DsBasicExprTaggedEmit class.
        /// </summary>
        public static readonly int Comma = ExtentMask | DsBasicExprConstants.Comma;

        public static readonly int Ident = ExtentMask | DsBasicExprConstants.Ident;

        public static readonly int Keyword = ExtentMask | DsBasicExprConstants.Keyword;

        public static readonly int Literal = ExtentMask | DsBasicExprConstants.Literal;

        public static readonly int Operator = ExtentMask | DsBasicExprConstants.Operator;

        public static readonly int Punctuator = ExtentMask | DsBasicExprConstants.Punctuator;

        public static readonly int Atom = ExtentMask | DsBasicExprConstants.Atom;

        public static readonly int Compound = ExtentMask | DsBasicExprConstants.Compound;

        public static readonly int Expression = ExtentMask | DsBasicExprConstants.Expression;
    }

}
