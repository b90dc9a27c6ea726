/*
 * Represents a SQL EXCEPT set operator as an immutable syntax-tree node that holds the keyword
 * token and an optional set quantifier. It can render the operator either as fixed uppercase
 * grammar text or as the keyword's own text. The node exposes its two children through numbered
 * slots and is written and read by a nested serializer in a fixed order. Changed nodes are made
 * through Copy, Replace or the nested Builder, which all create the new node through SqlEmit.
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
  public class SqlExcept : SqlSetOperator, IDynamicGrammarElement {
    /// <summary>
    /// Keyword token whose own Text GetOperatorText reproduces, so source casing is kept; the
    /// validating constructors reject null here.
    /// </summary>
    public readonly SqlKeyword Except;
    /// <summary>
    /// Empty for a plain EXCEPT; when present, its text follows the keyword in both rendering
    /// methods.
    /// </summary>
    public readonly Option<SqlSetQuantifier> Quantifier;

    public const string NodeName = "Except";
    static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key to identify this node type's serialized form.
    /// </summary>
    private const long uniqueKey = 639276723486178115;

    /// <summary>
    /// An ALL quantifier, in any letter case, gets a fixed string; any other quantifier text is
    /// appended after a single space, so both paths yield the same shape.
    /// </summary>
    public string GetGrammarElement(IElementsContext elementsContext) {
      if (this.Quantifier.HasValue) {
        // The comparison ignores case, so a quantifier written "all" still yields "EXCEPT ALL",
        // while a quantifier written "distinct" yields "EXCEPT distinct".
        if (this.Quantifier.Value.GetSetQuantifierText().Equals("ALL", StringComparison.OrdinalIgnoreCase)) return "EXCEPT ALL";
        return "EXCEPT " + this.Quantifier.Value.GetSetQuantifierText();
      }

      return "EXCEPT";
    }

    /// <summary>
    /// Unlike GetGrammarElement, this keeps the source text: a keyword "except" with quantifier
    /// "all" gives "except all".
    /// </summary>
    public override string GetOperatorText() => this.Quantifier.HasValue
      ? $"{Except.Text} {Quantifier.Value.GetSetQuantifierText()}"
      : Except.Text;

    /// <summary>
    /// Validation runs inside the this(...) argument, so a null keyword throws
    /// ArgumentNullException before any field is set; MemberValidation never returns false, so the
    /// ternary always passes the keyword on.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlExcept(SqlKeyword except, Option<SqlSetQuantifier> quantifier)
        : this(MemberValidation(except) ? except : null, quantifier, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword except) {
      if (except == null) throw new System.ArgumentNullException(NodeName, "SqlExcept must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int only separates this overload from the validating one; it skips the null check, and
    /// Serializer.CreateObject calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlExcept(SqlKeyword except, Option<SqlSetQuantifier> quantifier, int __filler)
        : base(0) {
      this.Except = except;
      this.Quantifier = quantifier;
    }
    /// <summary>
    /// Same null check as the plain internal constructor, but it keeps the source location and
    /// marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlExcept(SqlKeyword except, Option<SqlSetQuantifier> quantifier, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(except) ? except : null, quantifier) {
    }

    [ExcludeFromCodeCoverage]
    protected SqlExcept(ref LocationInfo locationInfo, SqlKeyword except, Option<SqlSetQuantifier> quantifier)
        : base(ref locationInfo, false) {
      this.Except = except;
      this.Quantifier = quantifier;
    }

    /// <summary>
    /// The constructors from here to the slot code leave Except unset; NodeFactory uses the
    /// location and text forms to build error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlExcept(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal SqlExcept(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal SqlExcept(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected SqlExcept(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.Except;
    /// <summary>
    /// Slot 0 is the keyword and slot 1 the quantifier, which matches SlotCount of 2; any other
    /// index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      if (index == 0) {
        return slot.Fill(this.Except);
      }
      if (index == 1) {
        return this.Quantifier.Fill(ref slot);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlExcept, Builder> {
      protected override SqlExcept CreateErrorNode(ref LocationInfo location) => new SqlExcept(ref location);

      protected override SqlExcept CreateErrorNode(Sequence<PlainAtom> text) => new SqlExcept(text);

      public override Builder CreateBuilder(SqlExcept node) => new Builder(node);
    }

    /// <summary>
    /// Created on first access and kept in the static field for later calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlExcept, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlExcept> {
      public override long Key => uniqueKey;

      /// <summary>
      /// The keyword is written before the quantifier; CreateObject reads them in the same order,
      /// so the two methods must change together.
      /// </summary>
      protected override void WriteChildren(SqlExcept node, SerializerContext ctx) {
        ctx.Write<SqlKeyword>(node.Except);
        node.Quantifier.Serialize(ctx);
      }

      protected override SqlExcept CreateObject(SerializerContext ctx) => new SqlExcept((SqlKeyword)ctx.Read(), Option<SqlSetQuantifier>.Read(ctx), 0);
    }

    /// <summary>
    /// A null quantifier keeps the current one, while any supplied Option replaces it, even an
    /// empty one that drops the quantifier; the keyword is always reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new SqlExcept Copy(Option<SqlSetQuantifier>? quantifier = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var copy = SqlEmit.Instance.CreateExcept(
         this.Except,
         quantifier.HasValue ? quantifier.Value : this.Quantifier
      );
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return SqlEmit.Instance.CreateExcept(
         ctx.Apply<SqlKeyword>(this.Except),
         ctx.Apply<SqlSetQuantifier>(this.Quantifier)
      );
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlExcept> {
      private Member<SqlSetQuantifier> quantifier = new Member<SqlSetQuantifier>();

      public Builder(SqlExcept origin = null)
        : base(origin) {
        // Seeds the member from an origin node only when that node has a quantifier; otherwise the
        // member stays unset.
        if (origin != null) {
          if (origin.Quantifier.HasValue) {
            this.quantifier.Value = origin.Quantifier.Value;
          }
        }
      }

      public override int TypeId => SqlConstants.Except;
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
      protected override SqlExcept BuildImpl() {
        // A quantifier sub-builder takes precedence over a plain value; the result goes into Copy,
        // so the origin's keyword and copy tracking are kept.
        if (this.Origin != null) {
          return this.Origin.Copy(
            quantifier: Option.New<SqlSetQuantifier>(
                    this.quantifier.Builder?.Build() ?? this.quantifier.Value
            ),
            trackerTokenSource: this.CopyTrackerToken
          );
        }
        // With no origin, the node is emitted fresh together with the builder's comments.
        try {
          return SqlEmit.Instance.Except(
            quantifier: this.quantifier.Builder?.Build() ?? this.quantifier.Value,
            comments: this.Comments
          );
        } catch (ArgumentNullException ex) {
          // Turns SqlEmit's null-argument failure into this builder's missing-member exception.
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
