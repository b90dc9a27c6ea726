/*
 * Models an EXTRACT call as six children kept in source order: the EXTRACT keyword, the opening
 * parenthesis, the field keyword, the FROM keyword, the source expression and the closing
 * parenthesis. The same order drives GetSlot, WriteChildren and CreateObject, so the three must
 * change together. Only Field and Source can be varied, through Copy arguments or the Builder; the
 * keyword and punctuation tokens are carried over from the node or left to SqlEmit. The serializer
 * rebuilds nodes through the unchecked filler constructor.
 */
namespace Miberia.AnsiSql.AST {
  using System;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Miberia.Assessment.AssessmentMode.Attributes;

  [CategoryAttribute("Functions & Expressions", true, false)]
  [GrammarElement("EXTRACT", true, false)]
  public class SqlExtractExpr : SqlExpr {
    /// <summary>
    /// These six fields are listed in slot order; index 0 is Extract and index 5 is Rpar.
    /// </summary>
    public readonly SqlKeyword Extract;
    public readonly SqlPunctuator Lpar;
    public readonly SqlExtractKeywordBase Field;
    public readonly SqlKeyword From;
    public readonly SqlExpr Source;
    public readonly SqlPunctuator Rpar;
    public const string NodeName = "ExtractExpr";
    private static SqlExtractExpr.Factory221 factory;
    private const long uniqueKey = 636939570659804372L;

    /// <summary>
    /// Fixed for the whole node, whatever the precedence of the Source expression inside the
    /// parentheses.
    /// </summary>
    protected internal override Precedence Precedence {
      get {
        return Precedence.Unary;
      }
    }

    /// <summary>
    /// Validation is the first constructor argument, so all six members are checked before any
    /// field is assigned.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal SqlExtractExpr(SqlKeyword extract, SqlPunctuator lpar, SqlExtractKeywordBase field, SqlKeyword from, SqlExpr source, SqlPunctuator rpar) : this(MemberValidation(extract, lpar, field, from, source, rpar) ? extract : default(SqlKeyword), lpar, field, from, source, rpar, 0) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    private static bool MemberValidation(SqlKeyword extract, SqlPunctuator lpar, SqlExtractKeywordBase field, SqlKeyword from, SqlExpr source, SqlPunctuator rpar) {
      // The nested conditionals test the members in slot order and report only the first null one;
      // for example, if both lpar and source are null, the exception names "Lpar".
      string parameterName = (null == (object) extract) ? "Extract" : ((null == (object) lpar) ? "Lpar" : ((null == (object) field) ? "Field" : ((null == (object) from) ? "From" : ((null == (object) source) ? "Source" : ((null == (object) rpar) ? "Rpar" : default(string))))));
      if (null != (object) parameterName) {
        throw new System.ArgumentNullException(parameterName, "SqlExtractExpr must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Assigns all six members with no null check; the int argument only selects this overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExtractExpr(SqlKeyword extract, SqlPunctuator lpar, SqlExtractKeywordBase field, SqlKeyword from, SqlExpr source, SqlPunctuator rpar, int __filler) : base(0) {
      this.Extract = extract;
      this.Lpar = lpar;
      this.Field = field;
      this.From = from;
      this.Source = source;
      this.Rpar = rpar;
    }

    /// <summary>
    /// The same validation runs here before the location-aware constructor stores the members.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal SqlExtractExpr(SqlKeyword extract, SqlPunctuator lpar, SqlExtractKeywordBase field, SqlKeyword from, SqlExpr source, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(extract, lpar, field, from, source, rpar) ? extract : default(SqlKeyword), lpar, field, from, source, rpar) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExtractExpr(ref LocationInfo locationInfo, SqlKeyword extract, SqlPunctuator lpar, SqlExtractKeywordBase field, SqlKeyword from, SqlExpr source, SqlPunctuator rpar) : base(ref locationInfo, false) {
      this.Extract = extract;
      this.Lpar = lpar;
      this.Field = field;
      this.From = from;
      this.Source = source;
      this.Rpar = rpar;
    }

    /// <summary>
    /// Stores no members, so all six fields stay null on nodes made through this and the error
    /// constructors below.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExtractExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected internal SqlExtractExpr(Sequence<PlainAtom> text) : base(text) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected internal SqlExtractExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExtractExpr(PlainAtom node) : base(node) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int AstType {
      get {
        return SqlConstants.ExtractExpr;
      }
    }

    /// <summary>
    /// Indices 0 to 5 return the children in source order, matching SlotCount of 6; any other index
    /// throws ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill(this.Extract);
        case 1:
          return slot.Fill(this.Lpar);
        case 2:
          return slot.Fill(this.Field);
        case 3:
          return slot.Fill(this.From);
        case 4:
          return slot.Fill(this.Source);
        case 5:
          return slot.Fill(this.Rpar);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int SlotCount {
      get {
        return 6;
      }
    }

    /// <summary>
    /// Built on first access and cached in the static field for later calls.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public static Factory<SqlExtractExpr, SqlExtractExpr.Builder> Factory {
      get {
        return factory ?? (factory = new Factory221());
      }
    }

    /// <summary>
    /// A null argument means keep the current value, so Copy(source: e) keeps Field and swaps only
    /// Source; neither member can be cleared this way.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public SqlExtractExpr Copy(SqlExtractKeywordBase field = default, SqlExpr source = default, ICopyTrackerTokenSource trackerTokenSource = default) {
      var copy_509 = SqlEmit.Instance.CreateExtractExpr(this.Extract, this.Lpar, field ?? this.Field, this.From, source ?? this.Source, this.Rpar);
      this.TrackCopy(copy_509, trackerTokenSource);
      return copy_509;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override Compound Replace(ReplacerContext ctx) {
      // Unlike Copy, this passes all six children, tokens included, through the replacer context
      // before rebuilding.
      return SqlEmit.Instance.CreateExtractExpr(ctx.Apply(this.Extract), ctx.Apply(this.Lpar), ctx.Apply(this.Field), ctx.Apply(this.From), ctx.Apply(this.Source), ctx.Apply(this.Rpar));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    private class Factory221 : Factory<SqlExtractExpr, SqlExtractExpr.Builder> {
      protected override SqlExtractExpr CreateErrorNode(ref LocationInfo location) {
        return new SqlExtractExpr(ref location);
      }

      protected override SqlExtractExpr CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlExtractExpr(text);
      }

      public override SqlExtractExpr.Builder CreateBuilder(SqlExtractExpr node) {
        return new SqlExtractExpr.Builder(node);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlExtractExpr> {
      public sealed override long Key {
        get {
          return uniqueKey;
        }
      }

      /// <summary>
      /// The write order must match the read order in CreateObject exactly, or the casts there will
      /// receive the wrong children.
      /// </summary>
      protected sealed override void WriteChildren(SqlExtractExpr node, SerializerContext ctx) {
        ctx.Write(node.Extract);
        ctx.Write(node.Lpar);
        ctx.Write(node.Field);
        ctx.Write(node.From);
        ctx.Write(node.Source);
        ctx.Write(node.Rpar);
      }

      protected sealed override SqlExtractExpr CreateObject(SerializerContext ctx) {
        // Six reads, cast in the same order as the writes above.
        return new SqlExtractExpr((SqlKeyword) ctx.Read(), (SqlPunctuator) ctx.Read(), (SqlExtractKeywordBase) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlExpr) ctx.Read(), (SqlPunctuator) ctx.Read(), 0);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public class Builder : CompoundBuilder<SqlExtractExpr> {
      /// <summary>
      /// Only the two variable members are held here; the keyword and punctuation tokens come from
      /// Origin or from SqlEmit at build time.
      /// </summary>
      private Member<SqlExtractKeywordBase> field;
      private Member<SqlExpr> source;

      /// <summary>
      /// When an origin is given, both members start with its values, so a build with no changes
      /// reproduces it.
      /// </summary>
      public Builder(SqlExtractExpr origin = default) : base(origin) {
        if ((null != (object) origin)) {
          this.field.Value = origin.Field;
          this.source.Value = origin.Source;
        }
      }

      public sealed override int TypeId {
        get {
          return SqlConstants.ExtractExpr;
        }
      }

      public SqlExtractKeywordBase Field {
        get {
          return this.field.Value;
        }
        set {
          // Null is rejected here with an ArgumentNullException rather than at build time.
          this.field.SetValue(value ?? throw new System.ArgumentNullException("value", "Field value can't be null."), this);
        }
      }

      public TBuilder GetFieldBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExtractKeywordBase where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        // The member is passed by reference so the child builder gets attached to this builder's
        // own field storage.
        return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SqlExtractKeywordBase, TNode, TBuilder>(factory, ref this.field);
      }

      public void SetFieldBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExtractKeywordBase {
        this.field.SetBuilder(builder, this);
      }

      public MemberProxy<SqlExtractKeywordBase> GetFieldSlot() {
        // The ref-returning lambda lets the proxy read and write the builder's field member
        // directly instead of a copy.
        return CreateMemberProxy<SqlExtractExpr.Builder, SqlExtractKeywordBase>(this, builder => ref builder.field);
      }

      public SqlExpr Source {
        get {
          return this.source.Value;
        }
        set {
          this.source.SetValue(value ?? throw new System.ArgumentNullException("value", "Source value can't be null."), this);
        }
      }

      public TBuilder GetSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        // Same pattern as GetFieldBuilder, applied to the source member.
        return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.source);
      }

      public void SetSourceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
        this.source.SetBuilder(builder, this);
      }

      public MemberProxy<SqlExpr> GetSourceSlot() {
        return CreateMemberProxy<SqlExtractExpr.Builder, SqlExpr>(this, builder => ref builder.source);
      }

      /// <summary>
      /// With an Origin, the current member values go to Copy, where a null value keeps the
      /// origin's child. Otherwise SqlEmit builds the node from field, source and comments, and an
      /// ArgumentNullException for an unset member is rethrown as a missing-member exception.
      /// </summary>
      protected sealed override SqlExtractExpr BuildImpl() {
        if ((null != (object) this.Origin)) {
          return this.Origin.Copy(this.field.GetValue(), this.source.GetValue(), this.CopyTrackerToken);
        }
        try {
          return SqlEmit.Instance.ExtractExpr(this.field.GetValue(), this.source.GetValue(), this.Comments);
        } catch (System.ArgumentNullException e) {
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
}
