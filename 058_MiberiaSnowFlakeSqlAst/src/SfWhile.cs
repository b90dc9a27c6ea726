/*
 * Extends the base SQL WHILE node with explicit parentheses around the condition, while the base
 * class keeps While, Condition and Body. The internal constructors check all five children, pass
 * the three shared ones to the base, and store only Lpar and Rpar here. GetSlot, the serializer,
 * Copy and Replace all handle the children in the order While, Lpar, Condition, Rpar, Body. The
 * nested Builder edits Condition and Body and makes a new node through Copy or SfEmit.While.
 */
namespace Miberia.SnowFlake.Sql.Ast {
  using SqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;
  using SqlExpr = Miberia.AnsiSql.AST.SqlExpr;
  using SqlPunctuator = Miberia.AnsiSql.AST.SqlPunctuator;
  using SqlBaseLoopBody = Miberia.AnsiSql.AST.SqlBaseLoopBody;

  using LocationInfo = Zenletia.Common.AST.LocationInfo;
  using PlainAtom = Zenletia.Common.AST.PlainAtom;
  using Zenletia.Common.AST;

  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;


  /// <include file='../../Miberia.AnsiSql.AST/Generated/doc.include' path='doc/ast.class[@name="SqlWhile"]/*' />
  public class SfWhile : Miberia.AnsiSql.AST.SqlWhile, ISfCompound {
    /// <summary>
    /// GetSlot puts Lpar directly after While and Rpar directly after Condition, which matches
    /// these attributes.
    /// </summary>
    [Zenletia.Common.AST.Compound.After("While")]
    public readonly SqlPunctuator Lpar;
    [Zenletia.Common.AST.Compound.After("Condition")]
    public readonly SqlPunctuator Rpar;
    public const string NodeName = "While";

    #region Initialization

    /// <summary>
    /// The static constructor copies SfLanguageServices.InitToken here, and every constructor reads
    /// it. So SfLanguageServices has done its static initialization before any SfWhile exists.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;

    static SfWhile() {
      InitToken = SfLanguageServices.InitToken;
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Validation runs while the arguments for the chained constructor are evaluated, so a null
    /// child throws before the base constructor runs. The trailing 0 picks the unchecked overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfWhile(SqlKeyword @while, SqlPunctuator lpar, SqlExpr condition, SqlPunctuator rpar, SqlBaseLoopBody body)
        : this(MemberValidation(@while, lpar, condition, rpar, body) ? @while : null
            , lpar, condition, rpar, body
            , 0) { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @while, SqlPunctuator lpar, SqlExpr condition, SqlPunctuator rpar, SqlBaseLoopBody body) {
      // Names only the first null child. A null keyword is reported through NodeName, whose value
      // "While" is also the member's name. If lpar and rpar are both null, the exception names
      // Lpar.
      var argName = @while == null ? NodeName : lpar == null ? @"Lpar" : condition == null ? @"Condition" : rpar == null ? @"Rpar" : body == null ? @"Body" : null;
      if (argName != null) throw new System.ArgumentNullException(argName, @"SfWhile must not contain null members.");
      return true;
    }

    /// <summary>
    /// This unchecked path is also used by deserialization. The base receives While, Condition and
    /// Body, and this class then assigns the two parentheses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfWhile(SqlKeyword @while, SqlPunctuator lpar, SqlExpr condition, SqlPunctuator rpar, SqlBaseLoopBody body, int __filler)
        : base(@while, condition, body, 0) {
      _ = SfWhile.InitToken;
      this.Lpar = lpar;
      this.Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    internal SfWhile(SqlKeyword @while, SqlPunctuator lpar, SqlExpr condition, SqlPunctuator rpar, SqlBaseLoopBody body, ref LocationInfo locationInfo)
        : this(ref locationInfo
            , MemberValidation(@while, lpar, condition, rpar, body) ? @while : null, lpar, condition, rpar, body) {
    }

    /// <summary>
    /// Same split as above: the shared children and the location go to the base, and only the
    /// parentheses are stored here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfWhile(ref LocationInfo locationInfo, SqlKeyword @while, SqlPunctuator lpar, SqlExpr condition, SqlPunctuator rpar, SqlBaseLoopBody body)
        : base(ref locationInfo, @while, condition, body) {
      _ = SfWhile.InitToken;
      this.Lpar = lpar;
      this.Rpar = rpar;
    }

    /// <summary>
    /// The error-node constructors leave Lpar and Rpar unassigned. The two that take only a
    /// location pass isError as true to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfWhile(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {
      _ = SfWhile.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal SfWhile(Sequence<PlainAtom> text)
        : base(text) {
      _ = SfWhile.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal SfWhile(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
      _ = SfWhile.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfWhile(PlainAtom node) : base(node) {
      _ = SfWhile.InitToken;
    }

    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.While;

    /// <summary>
    /// Mixes base-class children with this class's parentheses in source order. Indexes 0..4 must
    /// match SlotCount 5, and any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
      switch (index) {
        case 0: return slot.Fill(this.While);
        case 1: return slot.Fill(this.Lpar);
        case 2: return slot.Fill(this.Condition);
        case 3: return slot.Fill(this.Rpar);
        case 4: return slot.Fill(this.Body);
        default: throw new System.ArgumentException(@"Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<SfWhile, SfWhile.Builder> {
      protected override SfWhile CreateErrorNode(ref LocationInfo location) => new SfWhile(ref location);

      protected override SfWhile CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new SfWhile(text);

      public override SfWhile.Builder CreateBuilder(SfWhile node) => new SfWhile.Builder(node);
    }

    /// <summary>
    /// Created on the first access to Factory and reused afterwards.
    /// </summary>
    private static SfWhile.NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<SfWhile, SfWhile.Builder> Factory => factory ?? (factory = new SfWhile.NodeFactory());


    /// <summary>
    /// Exported as an ISerializerDelegate, and Key identifies this node type's data through
    /// uniqueKey.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfWhile> {
      public override long Key => uniqueKey;

      protected override void WriteChildren(SfWhile node, Zenletia.Common.Serialization.SerializerContext ctx) {
        ctx.Write<SqlKeyword>(node.While);
        ctx.Write<SqlPunctuator>(node.Lpar);
        ctx.Write<SqlExpr>(node.Condition);
        ctx.Write<SqlPunctuator>(node.Rpar);
        ctx.Write<SqlBaseLoopBody>(node.Body);
      }

      /// <summary>
      /// Reads the five children in the order WriteChildren wrote them and builds through the
      /// unchecked constructor, so nothing is checked for null.
      /// </summary>
      protected override SfWhile CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new SfWhile((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlBaseLoopBody)ctx.Read(), 0);
    }

    private const long uniqueKey = 639276724023090576L;

    /// <summary>
    /// A null argument keeps the current Condition or Body. The keyword and both parentheses are
    /// always taken from this node, and TrackCopy links the result to it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfWhile Copy(SqlExpr condition = null, SqlBaseLoopBody body = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = SfEmit.Instance.CreateWhile(this.While, this.Lpar, condition ?? this.Condition, this.Rpar, body ?? this.Body);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Passes all five children through the replacer, so unlike Copy it can also change the keyword
    /// and the parentheses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => SfEmit.Instance.CreateWhile(ctx.Apply(this.While), ctx.Apply(this.Lpar), ctx.Apply(this.Condition), ctx.Apply(this.Rpar), ctx.Apply(this.Body));

    [ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services => SfLanguageServices.Instance;

    /// <summary>
    /// Exposes only Condition and Body for editing. The keyword and parentheses come from the
    /// origin when there is one; otherwise SfEmit.While gets only the condition, the body and the
    /// comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SfWhile> {
      private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> condition;
      /// <summary>
      /// Each member wrapper can hold a plain value through SetValue or a nested builder through
      /// SetBuilder.
      /// </summary>
      private Zenletia.Common.AST.BaseBuilder.Member<SqlBaseLoopBody> body;

      public Builder(SfWhile origin = null)
          : base(origin) {
        if (origin != null) {
          this.condition.Value = origin.Condition;
          this.body.Value = origin.Body;
        }
      }

      public override int TypeId => SfConstants.While;

      #region Members

      public SqlExpr Condition {
        get {
          return this.condition.Value;
        }

        // Null is rejected at assignment, before BuildImpl runs.
        set {
          this.condition.SetValue(value ?? throw new System.ArgumentNullException(@"value", "Condition value can't be null."), this);
        }
      }

      public TBuilder GetConditionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.condition);
      }
      public void SetConditionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr {
        this.condition.SetBuilder(builder, this);
      }

      public Zenletia.Common.AST.MemberProxy<SqlExpr> GetConditionSlot() {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this,
            (builder) => ref builder.condition
        );
      }

      public SqlBaseLoopBody Body {
        get {
          return this.body.Value;
        }

        // Body rejects null at assignment, just like Condition.
        set {
          this.body.SetValue(value ?? throw new System.ArgumentNullException(@"value", "Body value can't be null."), this);
        }
      }

      /// <summary>
      /// Gets a builder from the given factory that is tied to the body member, so later changes to
      /// it flow into this builder's Body.
      /// </summary>
      public TBuilder GetBodyBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlBaseLoopBody where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.body);
      }
      public void SetBodyBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlBaseLoopBody {
        this.body.SetBuilder(builder, this);
      }

      /// <summary>
      /// The proxy reaches the body field by reference and writes back into this builder.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<SqlBaseLoopBody> GetBodySlot() {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, SqlBaseLoopBody>(this,
            (builder) => ref builder.body
        );
      }

      #endregion

      /// <summary>
      /// With an origin, builds through Copy, so the origin's parentheses and keyword are kept.
      /// Otherwise SfEmit.While builds a fresh node, and an ArgumentNullException from an unset
      /// member becomes the builder's missing-member exception.
      /// </summary>
      protected override SfWhile BuildImpl() {
        if (this.Origin != null)
          return this.Origin.Copy(this.condition.GetValue(), this.body.GetValue(), this.CopyTrackerToken);
        try {
          return SfEmit.Instance.While(this.condition.GetValue(), this.body.GetValue(), this.Comments);
        } catch (System.ArgumentNullException e) {
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}
