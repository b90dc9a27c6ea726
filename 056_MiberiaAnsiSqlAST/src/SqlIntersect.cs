/*
 * Represents a SQL INTERSECT set operator as an immutable syntax-tree node made of the keyword
 * token and an optional set quantifier. GetGrammarElement renders fixed uppercase text, and
 * GetOperatorText repeats the keyword's own text. The two children are reached through numbered
 * slots and pass through the nested serializer in keyword-then-quantifier order. New variants come
 * from Copy, Replace or the nested Builder, each of which emits the node through SqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.AnsiSql.AST {
  [CategoryAttribute("Set Operator", true, false)]
  public class SqlIntersect : SqlSetOperator, IDynamicGrammarElement {
    /// <summary>
    /// Keyword token whose Text GetOperatorText repeats as written; null is refused by the
    /// validating constructors.
    /// </summary>
    public readonly SqlKeyword Intersect;
    /// <summary>
    /// Empty for a plain INTERSECT; when present, its text is appended after a space.
    /// </summary>
    public readonly Option<SqlSetQuantifier> Quantifier;

    public const string NodeName = "Intersect";
    static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key to identify this node type's serialized form.
    /// </summary>
    private const long uniqueKey = 639276723486179237;

    public string GetGrammarElement(IElementsContext elementsContext) {
      // Without a quantifier, the result is the bare keyword and the quantifier is never read.
      if (!this.Quantifier.HasValue) return "INTERSECT";
      // The match ignores case, so "all" becomes "INTERSECT ALL"; other text is appended as
      // written, so "distinct" gives "INTERSECT distinct".
      if (this.Quantifier.Value.GetSetQuantifierText().Equals("ALL", StringComparison.OrdinalIgnoreCase)) return "INTERSECT ALL";
      return "INTERSECT " + this.Quantifier.Value.GetSetQuantifierText();
    }

    /// <summary>
    /// The source text is kept here: a keyword "Intersect" with quantifier "ALL" gives "Intersect
    /// ALL".
    /// </summary>
    public override string GetOperatorText() => this.Quantifier.HasValue
      ? $"{Intersect.Text} {Quantifier.Value.GetSetQuantifierText()}"
      : Intersect.Text;

    /// <summary>
    /// The null check runs inside the chained constructor argument, so a missing keyword throws
    /// before any field is set; MemberValidation returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlIntersect(SqlKeyword intersect, Option<SqlSetQuantifier> quantifier)
        : this(MemberValidation(intersect) ? intersect : null, quantifier, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword intersect) {
      if (intersect == null) throw new System.ArgumentNullException(NodeName, "SqlIntersect must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int only tells this unvalidated overload apart; the serializer's CreateObject
    /// builds nodes through it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlIntersect(SqlKeyword intersect, Option<SqlSetQuantifier> quantifier, int __filler)
        : base(0) {
      this.Intersect = intersect;
      this.Quantifier = quantifier;
    }
    /// <summary>
    /// Validating constructor that also records the source location and marks the node as not an
    /// error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlIntersect(SqlKeyword intersect, Option<SqlSetQuantifier> quantifier, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(intersect) ? intersect : null, quantifier) {
    }

    [ExcludeFromCodeCoverage]
    protected SqlIntersect(ref LocationInfo locationInfo, SqlKeyword intersect, Option<SqlSetQuantifier> quantifier)
        : base(ref locationInfo, false) {
      this.Intersect = intersect;
      this.Quantifier = quantifier;
    }

    /// <summary>
    /// The constructors from here to the slot code leave Intersect unset; the location and text
    /// forms serve NodeFactory's error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlIntersect(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal SqlIntersect(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal SqlIntersect(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected SqlIntersect(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.Intersect;
    /// <summary>
    /// Index 0 returns the keyword and index 1 the optional quantifier, which matches SlotCount of
    /// 2; other indexes throw.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      if (index == 0) {
        return slot.Fill(this.Intersect);
      }
      if (index == 1) {
        return this.Quantifier.Fill(ref slot);
      }
      throw new System.ArgumentException("Index out of bounds");
    }



    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlIntersect, Builder> {
      protected override SqlIntersect CreateErrorNode(ref LocationInfo location) => new SqlIntersect(ref location);

      protected override SqlIntersect CreateErrorNode(Sequence<PlainAtom> text) => new SqlIntersect(text);

      public override Builder CreateBuilder(SqlIntersect node) => new Builder(node);
    }

    /// <summary>
    /// The factory is built on first use and then reused from the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlIntersect, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlIntersect> {
      public override long Key => uniqueKey;

      /// <summary>
      /// The write order of keyword, then quantifier, is the order CreateObject reads back;
      /// changing one side alone breaks round trips.
      /// </summary>
      protected override void WriteChildren(SqlIntersect node, SerializerContext ctx) {
        ctx.Write<SqlKeyword>(node.Intersect);
        node.Quantifier.Serialize(ctx);
      }

      protected override SqlIntersect CreateObject(SerializerContext ctx) => new SqlIntersect((SqlKeyword)ctx.Read(), Option<SqlSetQuantifier>.Read(ctx), 0);
    }

    /// <summary>
    /// A null argument keeps the current quantifier, while a supplied Option, even an empty one,
    /// takes its place; the keyword always carries over and the copy is tracked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new SqlIntersect Copy(Option<SqlSetQuantifier>? quantifier = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var copy = SqlEmit.Instance.CreateIntersect(
         this.Intersect,
         quantifier.HasValue ? quantifier.Value : this.Quantifier
      );
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return SqlEmit.Instance.CreateIntersect(
         ctx.Apply<SqlKeyword>(this.Intersect),
         ctx.Apply<SqlSetQuantifier>(this.Quantifier)
      );
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlIntersect> {
      private Member<SqlSetQuantifier> quantifier = new Member<SqlSetQuantifier>();

      public Builder(SqlIntersect origin = null)
        : base(origin) {
        // The member starts unset unless the origin node carries a quantifier.
        if (origin != null) {
          if (origin.Quantifier.HasValue) {
            this.quantifier.Value = origin.Quantifier.Value;
          }
        }
      }

      public override int TypeId => SqlConstants.Intersect;
      public SqlSetQuantifier Quantifier {
        get => this.quantifier.Value;
        set => this.quantifier.SetValue(value, this);
      }

      public TBuilder GetQuantifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlSetQuantifier
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return this.GetBuilder<SqlSetQuantifier, TNode, TBuilder>(factory, ref this.quantifier);
      }
      public void SetQuantifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSetQuantifier {
        this.quantifier.SetBuilder(builder, this);
      }
      public MemberProxy<SqlSetQuantifier> GetQuantifierSlot() {
        return CreateMemberProxy<Builder, SqlSetQuantifier>(
            this,
            builder => ref builder.quantifier
        );
      }
      protected override SqlIntersect BuildImpl() {
        // When editing an existing node, a sub-builder's result wins over a set value, and Copy
        // keeps the origin's keyword.
        if (this.Origin != null) {
          return this.Origin.Copy(
            quantifier: Option.New<SqlSetQuantifier>(
                    this.quantifier.Builder?.Build() ?? this.quantifier.Value
            ),
            trackerTokenSource: this.CopyTrackerToken
          );
        }
        // A builder without an origin emits a new node and attaches its comments.
        try {
          return SqlEmit.Instance.Intersect(
            quantifier: this.quantifier.Builder?.Build() ?? this.quantifier.Value,
            comments: this.Comments
          );
        } catch (ArgumentNullException ex) {
          // A null-argument failure from SqlEmit is reported as a missing member of this builder.
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
