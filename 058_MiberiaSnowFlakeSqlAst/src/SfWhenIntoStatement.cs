/*
 * Defines a case-option node for a WHEN condition THEN clause followed by a sequence of INSERT
 * INTO bodies, with its validation, slot access, serialization, copying and builder. The internal
 * constructors check all four members before chaining to a protected constructor that only assigns
 * them. The serializer and the error-node factory skip that check. Slots 0 to 3 give When,
 * Condition, Then and InsertIntoValues in that order, and the serializer writes and reads them in
 * the same order. The nested Builder edits only Condition and InsertIntoValues and makes a new
 * node through Copy or SfEmit.
 */
namespace Miberia.SnowFlake.Sql.Ast {
  using SqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;
  using SqlExpr = Miberia.AnsiSql.AST.SqlExpr;
  using SqlInsertIntoBody = Miberia.AnsiSql.AST.SqlInsertIntoBody;

  using LocationInfo = Zenletia.Common.AST.LocationInfo;
  using PlainAtom = Zenletia.Common.AST.PlainAtom;
  using Zenletia.Common.AST;

  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;


  /// <include file='../../Miberia.AnsiSql.AST/Generated/doc.include' path='doc/ast.class[@name="SqlWhenIntoStatement"]/*' />
  public class SfWhenIntoStatement : Miberia.AnsiSql.AST.SqlCaseOption {
    public const string NodeName = "WhenIntoStatement";

    #region Initialization

    /// <summary>
    /// The static constructor copies SfLanguageServices.InitToken into this field, and every
    /// instance constructor reads it. So SfLanguageServices has done its static initialization
    /// before any node of this type exists.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;

    static SfWhenIntoStatement() {
      InitToken = SfLanguageServices.InitToken;
    }

    #endregion

    #region Members

    public readonly SqlKeyword When;
    public readonly SqlExpr Condition;
    public readonly SqlKeyword Then;
    public readonly Sequence<SqlInsertIntoBody> InsertIntoValues;

    #endregion

    #region Constructors

    /// <summary>
    /// MemberValidation runs inside the argument to the chained constructor, so a null member
    /// throws before any field is set. The trailing 0 selects the unchecked overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfWhenIntoStatement(SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlInsertIntoBody> insertIntoValues)
        : this(MemberValidation(when, condition, then, insertIntoValues) ? when : null
            , condition, then, insertIntoValues
            , 0) { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlInsertIntoBody> insertIntoValues) {
      // Takes the name of the first null member in declaration order. If Condition and Then are
      // both null, the exception names only Condition. A null result means all four are present.
      var argName = when == null ? @"When" : condition == null ? @"Condition" : then == null ? @"Then" : insertIntoValues == null ? @"InsertIntoValues" : null;
      if (argName != null) throw new System.ArgumentNullException(argName, @"SfWhenIntoStatement must not contain null members.");
      return true;
    }

    /// <summary>
    /// The serializer also uses this unchecked constructor. The int parameter only gives it a
    /// signature distinct from the validating internal overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfWhenIntoStatement(SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlInsertIntoBody> insertIntoValues, int __filler)
        : base(0) {
      _ = SfWhenIntoStatement.InitToken;
      this.When = when;
      this.Condition = condition;
      this.Then = then;
      this.InsertIntoValues = insertIntoValues;
    }

    /// <summary>
    /// Validates the same way as the constructor above and also passes the location info on to the
    /// base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfWhenIntoStatement(SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlInsertIntoBody> insertIntoValues, ref LocationInfo locationInfo)
        : this(ref locationInfo
            , MemberValidation(when, condition, then, insertIntoValues) ? when : null, condition, then, insertIntoValues) {
    }

    [ExcludeFromCodeCoverage]
    protected SfWhenIntoStatement(ref LocationInfo locationInfo, SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlInsertIntoBody> insertIntoValues)
        : base(ref locationInfo, false) {
      _ = SfWhenIntoStatement.InitToken;
      this.When = when;
      this.Condition = condition;
      this.Then = then;
      this.InsertIntoValues = insertIntoValues;
    }

    /// <summary>
    /// The error-node constructors assign none of the four member fields, so they keep their
    /// default values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfWhenIntoStatement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {
      _ = SfWhenIntoStatement.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal SfWhenIntoStatement(Sequence<PlainAtom> text)
        : base(text) {
      _ = SfWhenIntoStatement.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal SfWhenIntoStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
      _ = SfWhenIntoStatement.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfWhenIntoStatement(PlainAtom node) : base(node) {
      _ = SfWhenIntoStatement.InitToken;
    }

    #endregion

    protected override Miberia.AnsiSql.AST.Precedence Precedence => (Miberia.AnsiSql.AST.Precedence)9;

    [ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.WhenIntoStatement;

    /// <summary>
    /// Maps slot indexes to children in source order. The range 0..3 must stay in step with
    /// SlotCount, and any other index throws ArgumentException. The sequence fills the slot through
    /// its own Fill method rather than slot.Fill.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
      switch (index) {
        case 0: return slot.Fill(this.When);
        case 1: return slot.Fill(this.Condition);
        case 2: return slot.Fill(this.Then);
        case 3: return this.InsertIntoValues.Fill(ref slot);
        default: throw new System.ArgumentException(@"Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<SfWhenIntoStatement, SfWhenIntoStatement.Builder> {
      protected override SfWhenIntoStatement CreateErrorNode(ref LocationInfo location) => new SfWhenIntoStatement(ref location);

      protected override SfWhenIntoStatement CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new SfWhenIntoStatement(text);

      public override SfWhenIntoStatement.Builder CreateBuilder(SfWhenIntoStatement node) => new SfWhenIntoStatement.Builder(node);
    }

    /// <summary>
    /// Created on the first access to Factory and reused afterwards.
    /// </summary>
    private static SfWhenIntoStatement.NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<SfWhenIntoStatement, SfWhenIntoStatement.Builder> Factory => factory ?? (factory = new SfWhenIntoStatement.NodeFactory());


    /// <summary>
    /// Exported as an ISerializerDelegate, and Key links serialized data to this node type through
    /// uniqueKey.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfWhenIntoStatement> {
      public override long Key => uniqueKey;

      protected override void WriteChildren(SfWhenIntoStatement node, Zenletia.Common.Serialization.SerializerContext ctx) {
        ctx.Write<SqlKeyword>(node.When);
        ctx.Write<SqlExpr>(node.Condition);
        ctx.Write<SqlKeyword>(node.Then);
        node.InsertIntoValues.Serialize(ctx);
      }

      /// <summary>
      /// Reads the four children back in the order WriteChildren wrote them. The trailing 0 selects
      /// the unchecked constructor, so deserialized nodes are not checked for null members.
      /// </summary>
      protected override SfWhenIntoStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new SfWhenIntoStatement((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlInsertIntoBody>.Read(ctx), 0);
    }

    private const long uniqueKey = 639276724023088681L;

    /// <summary>
    /// A null argument keeps the current value, so Copy can replace Condition or InsertIntoValues
    /// but never clear them. When and Then always come from this node, and TrackCopy links the
    /// result to it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfWhenIntoStatement Copy(SqlExpr condition = null, Sequence<SqlInsertIntoBody> insertIntoValues = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = SfEmit.Instance.CreateWhenIntoStatement(this.When, condition ?? this.Condition, this.Then, insertIntoValues ?? this.InsertIntoValues);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Builds a new node with every child passed through the replacer context, including the
    /// keywords that Copy cannot change.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => SfEmit.Instance.CreateWhenIntoStatement(ctx.Apply(this.When), ctx.Apply(this.Condition), ctx.Apply(this.Then), ctx.Apply(this.InsertIntoValues));

    [ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services => SfLanguageServices.Instance;

    /// <summary>
    /// Only Condition and InsertIntoValues can be edited. With an origin, the keywords come from it
    /// through Copy; without one, SfEmit.WhenIntoStatement receives only the condition, the
    /// sequence and the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SfWhenIntoStatement> {
      private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> condition;
      /// <summary>
      /// When insertIntoValuesBuilder exists, BuildImpl uses its result in place of this sequence.
      /// </summary>
      private Sequence<SqlInsertIntoBody> insertIntoValues;
      private SequenceBuilder<SqlInsertIntoBody> insertIntoValuesBuilder;

      public Builder(SfWhenIntoStatement origin = null)
          : base(origin) {
        if (origin != null) {
          this.condition.Value = origin.Condition;
          this.insertIntoValues = origin.InsertIntoValues;
        }
      }

      public override int TypeId => SfConstants.WhenIntoStatement;

      #region Members

      public SqlExpr Condition {
        get {
          return this.condition.Value;
        }

        set {
          // Rejects null, unlike the InsertIntoValues setter, which stores any value.
          this.condition.SetValue(value ?? throw new System.ArgumentNullException(@"value", "Condition value can't be null."), this);
        }
      }

      public TBuilder GetConditionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.condition);
      }
      public void SetConditionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr {
        this.condition.SetBuilder(builder, this);
      }

      /// <summary>
      /// The proxy reaches the condition member by reference, so changes through it land in this
      /// builder's field.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<SqlExpr> GetConditionSlot() {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this,
            (builder) => ref builder.condition
        );
      }

      /// <summary>
      /// Created lazily from the current sequence and then cached. Once it exists, BuildImpl builds
      /// from it and ignores insertIntoValues.
      /// </summary>
      public SequenceBuilder<SqlInsertIntoBody> InsertIntoValuesBuilder => this.insertIntoValuesBuilder ?? (this.insertIntoValuesBuilder = this.CreateSequenceBuilder<SqlInsertIntoBody>(this.insertIntoValues));

      public Sequence<SqlInsertIntoBody> InsertIntoValues {
        get {
          return this.insertIntoValues;
        }
        // Clearing the sequence builder means a builder obtained before this assignment no longer
        // affects the built node.
        set {
          this.insertIntoValues = value;
          this.SetModified();
          this.insertIntoValuesBuilder = null;
        }
      }

      #endregion

      /// <summary>
      /// With an origin, builds through Copy, so a null value falls back to the origin's member.
      /// Without one, SfEmit creates the node with the collected comments, and an
      /// ArgumentNullException for a missing member is turned into the builder's missing-member
      /// exception.
      /// </summary>
      protected override SfWhenIntoStatement BuildImpl() {
        if (this.Origin != null)
          return this.Origin.Copy(this.condition.GetValue(), this.insertIntoValuesBuilder?.Build() ?? this.insertIntoValues, this.CopyTrackerToken);
        try {
          return SfEmit.Instance.WhenIntoStatement(this.condition.GetValue(), this.insertIntoValuesBuilder?.Build() ?? this.insertIntoValues, this.Comments);
        } catch (System.ArgumentNullException e) {
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}
