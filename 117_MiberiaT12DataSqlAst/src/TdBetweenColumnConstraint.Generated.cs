/*
 * Defines an immutable syntax node for a column constraint made of an optional constraint name, an
 * optional NOT, the BETWEEN keyword, a first expression, the AND keyword and a second expression.
 * Nodes come from the internal constructors, which reject null required members, from the Builder,
 * which can start from an existing node, or from the Serializer. Slot indices in GetSlot, the
 * serializer's write and read order, and the constructor parameter order all follow that same
 * grammar order and must be changed together. Copy and Replace never mutate a node; they build a
 * new one through the shared emitter.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common;

namespace Miberia.T12Data.Sql.Ast
{


  /// <summary>
  /// TdBetweenColumnConstraint
  ///   : SqlColumnConstraint Not? BETWEEN Expr1 AND Expr2
  ///   ;
  /// </summary>
  public class TdBetweenColumnConstraint : SqlColumnConstraint, IT12DataAst
  {

    public const string NodeName = "BetweenColumnConstraint";

    /// <summary>
    /// Optional NOT, placed after the inherited name definition; this matches slot 1 and the second
    /// value written by the serializer.
    /// </summary>
    [After("NameDefinition")]
    public readonly Option<SqlNotKeywordBase> Not;
    
    public readonly SqlKeyword Between;
    
    public readonly SqlExpr Expr1;
    
    public readonly SqlKeyword And;
    
    public readonly SqlExpr Expr2;
    

    /// <summary>
    /// Every constructor reads this field. That forces this class's static initializer to run, and
    /// it reads TdLanguageServices.InitToken, so that type's static setup is done before any node
    /// exists.
    /// </summary>
    private static readonly Nil InitToken = TdLanguageServices.InitToken;

    /// <summary>
    /// Checks the four required members in grammar order and throws an ArgumentNullException naming
    /// the first null one. For example, with between set and expr1 null, the name is "Expr1". The
    /// optional name definition and NOT are not checked. It returns true so it can sit inside a
    /// constructor initializer expression.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(
      SqlKeyword between,
      SqlExpr expr1,
      SqlKeyword and,
      SqlExpr expr2)
    {
        string memberName =
          between == null ? "Between" :
          expr1 == null ? "Expr1" :
          and == null ? "And" :
          expr2 == null ? "Expr2" :
          null;

      if (memberName != null)
      {
        throw new ArgumentNullException(memberName, "TdBetweenColumnConstraint must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// A constructor initializer cannot hold statements, so validation runs inside the argument.
    /// The conditional always yields nameDefinition, because validation either returns true or
    /// throws. The 0 selects the location-free protected overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdBetweenColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, Option<SqlNotKeywordBase> not, SqlKeyword between, SqlExpr expr1, SqlKeyword and, SqlExpr expr2) : this(MemberValidation(between, expr1, and, expr2) ? nameDefinition : default, not, between, expr1, and, expr2, 0) { }

    /// <summary>
    /// Same validation as above, but it chains to the overload that passes the source location to
    /// the base class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdBetweenColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, Option<SqlNotKeywordBase> not, SqlKeyword between, SqlExpr expr1, SqlKeyword and, SqlExpr expr2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(between, expr1, and, expr2) ? nameDefinition : default, not, between, expr1, and, expr2) { }

    /// <summary>
    /// The __filler parameter only separates this overload from the internal one with the same
    /// leading parameters. No null check happens here, so callers such as the serializer's
    /// CreateObject get no validation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdBetweenColumnConstraint(
      Option<SqlConstraintNameDefinition> nameDefinition,
      Option<SqlNotKeywordBase> not,
      SqlKeyword between,
      SqlExpr expr1,
      SqlKeyword and,
      SqlExpr expr2,
      int __filler)
     : base(
         nameDefinition,
         default
      )
    {
      _ = InitToken;
      
      this.Not = not;
      
      this.Between = between;
      
      this.Expr1 = expr1;
      
      this.And = and;
      
      this.Expr2 = expr2;
      
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdBetweenColumnConstraint(ref LocationInfo locationInfo,
      Option<SqlConstraintNameDefinition> nameDefinition,
      Option<SqlNotKeywordBase> not,
      SqlKeyword between,
      SqlExpr expr1,
      SqlKeyword and,
      SqlExpr expr2)
       : base (ref locationInfo, nameDefinition )
    {
      _ = InitToken;
      
      this.Not = not;
      
      this.Between = between;
      
      this.Expr1 = expr1;
      
      this.And = and;
      
      this.Expr2 = expr2;
      
    }

    /// <summary>
    /// Error-node constructor: the base receives the location and the flag, and the members keep
    /// their default values.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdBetweenColumnConstraint(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
      
    }

    /// <summary>
    /// Builds an error node from raw text atoms with no members set. NodeFactory uses it when it
    /// creates an error node from text.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdBetweenColumnConstraint(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
      
    }
    
    /// <summary>
    /// Passes true as the error flag to the base. NodeFactory uses it when it creates an error node
    /// at a location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdBetweenColumnConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdBetweenColumnConstraint(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.BetweenColumnConstraint;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0: return
NameDefinition.Fill(ref slot)
;
        case 1: return
Not.Fill(ref slot)
;
        case 2: return slot.Fill<SqlKeyword>(this.Between);
        case 3: return slot.Fill<SqlExpr>(this.Expr1);
        case 4: return slot.Fill<SqlKeyword>(this.And);
        case 5: return slot.Fill<SqlExpr>(this.Expr2);
        default: throw new ArgumentException (@"Index out of bounds");
      }
    }

    /// <summary>
    /// Must equal the number of cases GetSlot handles; otherwise a walk over the slots would stop
    /// early or hit the out-of-bounds throw.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;

    /// <summary>
    /// Creates the NodeFactory on first access, stores it in the static factory field and returns
    /// the stored instance after that.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new Factory<TdBetweenColumnConstraint, Builder> Factory =>
      TdBetweenColumnConstraint.factory ?? (TdBetweenColumnConstraint.factory = new NodeFactory());

    /// <summary>
    /// Lets the base class's copy path replace only the name definition; all BETWEEN-specific
    /// members carry over through Copy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SqlColumnConstraint CopyColumnConstraint(
      Option<SqlConstraintNameDefinition>? nameDefinition,
      ICopyTrackerTokenSource trackerTokenSource)
      => this.Copy(nameDefinition: nameDefinition, trackerTokenSource: trackerTokenSource);

    /// <summary>
    /// The nullable Option parameters separate "not supplied" (null, which keeps the current
    /// member) from "supplied", where even an empty Option replaces it. The expression arguments
    /// fall back with ??, so passing null keeps Expr1 or Expr2. Between and And are always reused
    /// from this node and cannot be changed here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdBetweenColumnConstraint Copy(
      Option<SqlConstraintNameDefinition>? nameDefinition = default,
      Option<SqlNotKeywordBase>? not = default,
      SqlExpr expr1 = default,
      SqlExpr expr2 = default,
      ICopyTrackerTokenSource trackerTokenSource = default)
    {
      var result = TdEmit.Instance.CreateBetweenColumnConstraint(
        nameDefinition.HasValue ? nameDefinition.Value : this.NameDefinition,
        not.HasValue ? not.Value : this.Not,
        this.Between,
        expr1 ?? this.Expr1,
        this.And,
        expr2 ?? this.Expr2
      );

      // Records the new node as a copy of this one, using the optional tracker source, before
      // returning it.
      this.TrackCopy(result, trackerTokenSource);
      
      return result;
    }
    
    /// <summary>
    /// Every child, including the optional ones and both keywords, goes through ctx.Apply. Any slot
    /// can therefore be substituted, and the result is rebuilt with the emitter.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdEmit.Instance.CreateBetweenColumnConstraint(
        ctx.Apply<SqlConstraintNameDefinition>(this.NameDefinition),
        ctx.Apply<SqlNotKeywordBase>(this.Not),
        ctx.Apply<SqlKeyword>(this.Between),
        ctx.Apply<SqlExpr>(this.Expr1),
        ctx.Apply<SqlKeyword>(this.And),
        ctx.Apply<SqlExpr>(this.Expr2)
      );
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

#region AST Factory Implementation

    /// <summary>
    /// Supplies error nodes from a location or from text, and builders seeded from an existing
    /// node, for this type.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdBetweenColumnConstraint, Builder>
    {
      protected override TdBetweenColumnConstraint CreateErrorNode(ref LocationInfo location) =>
        new TdBetweenColumnConstraint(ref location);

      protected override TdBetweenColumnConstraint CreateErrorNode(Sequence<PlainAtom> text) =>
        new TdBetweenColumnConstraint(text);

      public override Builder CreateBuilder(TdBetweenColumnConstraint node) => new Builder(node);
    }

    /// <summary>
    /// Exported as an ISerializerDelegate so a composition container can find it. Key returns this
    /// type's uniqueKey.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdBetweenColumnConstraint>
    {
      public override long Key => TdBetweenColumnConstraint.uniqueKey;

      /// <summary>
      /// The write order here must match the read order in CreateObject exactly: name definition,
      /// NOT, Between, Expr1, And, Expr2.
      /// </summary>
      protected override void WriteChildren(TdBetweenColumnConstraint node, SerializerContext ctx)
      {
        node.NameDefinition.Serialize(ctx);
        node.Not.Serialize(ctx);
        ctx.Write<SqlKeyword>(node.Between);
        ctx.Write<SqlExpr>(node.Expr1);
        ctx.Write<SqlKeyword>(node.And);
        ctx.Write<SqlExpr>(node.Expr2);
      }

      /// <summary>
      /// Reads the children in the same order they were written. It uses the unvalidated filler
      /// constructor, so null required members in the stream are not rejected here. A value of the
      /// wrong type at a position makes its cast throw an InvalidCastException.
      /// </summary>
      protected override TdBetweenColumnConstraint CreateObject(SerializerContext ctx)
      {
        return new TdBetweenColumnConstraint(
          Option<SqlConstraintNameDefinition>.Read(ctx),
          Option<SqlNotKeywordBase>.Read(ctx),
          (SqlKeyword) ctx.Read(),
          (SqlExpr) ctx.Read(),
          (SqlKeyword) ctx.Read(),
          (SqlExpr) ctx.Read(),
          0);
      }
    }

    /// <summary>
    /// Mutable counterpart of the node. It holds only the name definition, NOT and the two
    /// expressions; the keywords come from the origin node when it builds.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdBetweenColumnConstraint>
    {
      private BaseBuilder.Member<SqlConstraintNameDefinition> nameDefinition;
      private BaseBuilder.Member<SqlNotKeywordBase> not;
      private BaseBuilder.Member<SqlExpr> expr1;
      private BaseBuilder.Member<SqlExpr> expr2;

      /// <summary>
      /// When an origin is given, the optional members are copied only if present, and both
      /// expressions are always copied.
      /// </summary>
      public Builder(TdBetweenColumnConstraint origin = null) : base(origin)
      {
        if (origin != null)
        {
          if (origin.NameDefinition.HasValue)
          {
            this.nameDefinition.Value = origin.NameDefinition.Value;
          }
          
          if (origin.Not.HasValue)
          {
            this.not.Value = origin.Not.Value;
          }
          
          
          this.expr1.Value = (SqlExpr)origin.Expr1;
          
          this.expr2.Value = (SqlExpr)origin.Expr2;
          
          
        }
      }

      public override int TypeId => TdConstants.BetweenColumnConstraint;

      
      public SqlConstraintNameDefinition NameDefinition
      {
        get => this.nameDefinition.Value;
        set => this.nameDefinition.SetValue(value, this);
      }

      public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
         where TNode : SqlConstraintNameDefinition
         where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => this.GetBuilder<SqlConstraintNameDefinition, TNode, TBuilder>(factory, ref this.nameDefinition);

      public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlConstraintNameDefinition => this.nameDefinition.SetBuilder(builder, this);

      public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot() => CreateMemberProxy(this, r => ref r.nameDefinition);
      
      public SqlNotKeywordBase Not
      {
        get => this.not.Value;
        set => this.not.SetValue(value, this);
      }

      public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
         where TNode : SqlNotKeywordBase
         where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => this.GetBuilder<SqlNotKeywordBase, TNode, TBuilder>(factory, ref this.not);

      public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlNotKeywordBase => this.not.SetBuilder(builder, this);

      public MemberProxy<SqlNotKeywordBase> GetNotSlot() => CreateMemberProxy(this, r => ref r.not);
      
      public SqlExpr Expr1
      {
        get => this.expr1.Value;
        // Expr1 and Expr2 reject null in their setters, while the optional members accept any
        // value.
        set => this.expr1.SetValue((value ?? throw new ArgumentNullException("value", "Expr1 value can't be null.")), this);
      }

      public TBuilder GetExpr1Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
         where TNode : SqlExpr
         where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expr1);

      public void SetExpr1Builder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlExpr => this.expr1.SetBuilder(builder, this);

      public MemberProxy<SqlExpr> GetExpr1Slot() => CreateMemberProxy(this, r => ref r.expr1);
      
      public SqlExpr Expr2
      {
        get => this.expr2.Value;
        set => this.expr2.SetValue((value ?? throw new ArgumentNullException("value", "Expr2 value can't be null.")), this);
      }

      public TBuilder GetExpr2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
         where TNode : SqlExpr
         where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expr2);

      public void SetExpr2Builder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlExpr => this.expr2.SetBuilder(builder, this);

      public MemberProxy<SqlExpr> GetExpr2Slot() => CreateMemberProxy(this, r => ref r.expr2);
      
      /// <summary>
      /// With an origin, it builds through Copy. Name and NOT are wrapped in Option.New, so the
      /// builder's state, even an empty one, replaces the origin's. A child builder's Build result
      /// takes precedence over a stored value.
      /// </summary>
      protected override TdBetweenColumnConstraint BuildImpl()
      {
        if (this.Origin != null)
        {
          
          return this.Origin.Copy(
            Option.New<SqlConstraintNameDefinition>(this.nameDefinition.Builder?.Build() ?? this.nameDefinition.Value),
            Option.New<SqlNotKeywordBase>(this.not.Builder?.Build() ?? this.not.Value),
            this.expr1.GetValue(),
            this.expr2.GetValue(),
            this.CopyTrackerToken
          );
        }

        // Without an origin, the emitter receives the expressions first, then the optional parts
        // and the builder's comments. A missing member surfaces as an ArgumentNullException, which
        // GetMissingMemberException converts before it is rethrown.
        try
        {return TdEmit.Instance.BetweenColumnConstraint(
          this.expr1.GetValue(),
          this.expr2.GetValue(),
          this.nameDefinition.Builder?.Build() ?? this.nameDefinition.Value,
          this.not.Builder?.Build() ?? this.not.Value,
          this.Comments
        );
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
#endregion



    #region Factory Field
    /// <summary>
    /// Backing cache for the Factory property; it stays null until Factory is first read.
    /// </summary>
    private static NodeFactory factory;
    #endregion

    #region Unique Key Generation
    /// <summary>
    /// Returned by Serializer.Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723623434944L;
    #endregion
  }
}
