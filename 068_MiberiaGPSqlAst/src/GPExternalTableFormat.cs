/*
 * Represents the FORMAT clause of an external table as an immutable syntax-tree node with a
 * keyword, a required expression and an optional parenthesized option list. Nodes come from the
 * constructors, the Builder, or Copy and Replace, and the last three create new instances through
 * GPEmit.Instance. GetSlot and SlotCount expose the three children in a fixed order to code that
 * walks the tree. The nested Serializer writes and reads the children in that same order. The
 * validating constructors reject a null keyword or expression before any field is set.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using CommonAst = Zenletia.Common.AST;
using AssessmentMode = Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Serializer = Zenletia.Common.Serialization.Serializer;
using SerializerContext = Zenletia.Common.Serialization.SerializerContext;
using Miberia.Common.Tools;

namespace Miberia.GP.Sql.Ast
{
  public class GPExternalTableFormat : SqlCompound, ISqlCreateTableOption, IGPExternalTableOption, IGPCompound
  {
    /// <summary>
    /// Creates the NodeFactory on first access and returns that same instance afterwards; it
    /// supplies error nodes and builders for this type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static new CommonAst.Factory<GPExternalTableFormat, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    public readonly SqlKeyword Format;
    public readonly SqlExpr Expr;
    public readonly Option<GPExternalTableFormatOptionList> Options;
    public const string NodeName = "ExternalTableFormat";
    /// <summary>
    /// Copied from GPLanguageServices.InitToken in the static constructor, so the first use of this
    /// type also reads that member of GPLanguageServices.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;
    private static NodeFactory factory;
    static GPExternalTableFormat()
    {
      InitToken = GPLanguageServices.InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return GPConstants.ExternalTableFormat; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot order is Format, Expr, Options and must agree with SlotCount, Replace and the
      // serializer; any other index, negative included, throws. Options fills the slot through
      // Option's own Fill rather than slot.Fill.
      switch (index)
      {
        case 0: return slot.Fill(Format);
        case 1: return slot.Fill(Expr);
        case 2: return this.Options.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }
    /// <summary>
    /// Returns a new node that keeps Format and swaps in only the arguments given. A null argument
    /// keeps the current value, so Copy(expr: e) changes only Expr. Passing any Option for options
    /// replaces Options, while leaving it null keeps it. The copy is registered through TrackCopy
    /// with the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public GPExternalTableFormat Copy(
       SqlExpr expr = null
      ,Option<GPExternalTableFormatOptionList>? options = null
      , ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
      var copy = GPEmit.Instance.CreateExternalTableFormat(Format, expr ?? Expr, options ?? Options);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    /// <summary>
    /// Rebuilds the node after the replacer context has had the chance to substitute each of the
    /// three children, including Format, which Copy cannot change.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return GPEmit.Instance.CreateExternalTableFormat(ctx.Apply(Format), ctx.Apply(Expr), ctx.Apply(Options));
    }
    /// <summary>
    /// Serves the static Factory property: error nodes come from the location or raw-text
    /// constructors, and builders start from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<GPExternalTableFormat, Builder>
    {
      protected override GPExternalTableFormat CreateErrorNode(ref LocationInfo location) { return new GPExternalTableFormat(ref location); }
      protected override GPExternalTableFormat CreateErrorNode(CommonAst.Sequence<CommonAst.PlainAtom> text) { return new GPExternalTableFormat(text); }
      public override Builder CreateBuilder(GPExternalTableFormat node) { return new Builder(node); }
    }
    /// <summary>
    /// Returned as Serializer.Key to identify this node type to the serialization framework.
    /// </summary>
    private const long uniqueKey = 639276723827949487;
    /// <summary>
    /// Exported as an ISerializerDelegate so the composition container can discover it. The CA1812
    /// suppression covers the fact that no code here constructs it.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1812:AvoidUninstantiatedInternalClasses")]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : Compound.CompoundSerializer<GPExternalTableFormat>
    {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(GPExternalTableFormat node, SerializerContext ctx)
      {
        ctx.Write(node.Format);
        ctx.Write(node.Expr);
        node.Options.Serialize(ctx);
      }
      /// <summary>
      /// Reads the children in the order WriteChildren wrote them. The trailing 0 selects the
      /// constructor that skips MemberValidation.
      /// </summary>
      protected override GPExternalTableFormat CreateObject(SerializerContext ctx)
      {
        return new GPExternalTableFormat(
           (SqlKeyword)ctx.Read()
          ,(SqlExpr)ctx.Read()
          ,Zenletia.Common.AST.Option<GPExternalTableFormatOptionList>.Read(ctx)
          ,0);
      }
    }
    /// <summary>
    /// Mutable counterpart used to assemble or edit a node. It holds only Expr and Options, so
    /// Format comes either from the origin node or, for a fresh node, from GPEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<GPExternalTableFormat>
    {
      private Member<SqlExpr> expr;
      private Member<GPExternalTableFormatOptionList> options;
      /// <summary>
      /// When started from an existing node, copies its Expr and copies its option list only if one
      /// is present; with no origin both members start unset.
      /// </summary>
      public Builder(GPExternalTableFormat origin = null) : base(origin)
      {
        if (origin != null)
        {
          this.expr.Value = origin.Expr;
          if(origin.Options.HasValue) {
            this.options.Value = origin.Options.Value;
          }
        }
      }
      public override int TypeId { get { return GPConstants.ExternalTableFormat; } }
      public SqlExpr Expr
      {
        get { return this.expr.Value; }
        // Null is refused here, so Expr cannot be cleared through the builder, unlike Options,
        // whose setter accepts null.
        set { this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
      }
      public TBuilder GetExprBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expr);
      }
      public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
      {
        this.expr.SetBuilder(builder, this);
      }
      /// <summary>
      /// Gives callers by-reference access to the expr member through a proxy, so they can read or
      /// replace it without touching the field.
      /// </summary>
      public MemberProxy<SqlExpr> GetExprSlot()
      {
        return CreateMemberProxy(this, (builder) => ref builder.expr);
      }
      public GPExternalTableFormatOptionList Options
      {
        get { return this.options.Value; }
        set { this.options.SetValue(value, this); }
      }
      public TBuilder GetOptionsBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : GPExternalTableFormatOptionList where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // BuildImpl prefers a sub-builder obtained here or set through SetOptionsBuilder over the
        // plain Options value.
        return ((IBaseBuilder)this).GetBuilder<GPExternalTableFormatOptionList, TNode, TBuilder>(factory, ref this.options);
      }
      public void SetOptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPExternalTableFormatOptionList
      {
        this.options.SetBuilder(builder, this);
      }
      public MemberProxy<GPExternalTableFormatOptionList> GetOptionsSlot()
      {
        return CreateMemberProxy(this, (builder) => ref builder.options);
      }
      /// <summary>
      /// With an origin, edits go through Origin.Copy, which keeps Format and passes on the copy
      /// tracker token. If expr.GetValue() returns null, Copy keeps the origin's Expr. The option
      /// list is taken from its sub-builder when one is set, else from the stored value, and is
      /// wrapped with Option.New. Without an origin, GPEmit.Instance.ExternalTableFormat builds the
      /// node with the builder's Comments. An ArgumentNullException from that call is rethrown
      /// through GetMissingMemberException.
      /// </summary>
      protected override GPExternalTableFormat BuildImpl()
      {
        if(Origin != null) return Origin.Copy(this.expr.GetValue(), Option.New(((IBuilder<GPExternalTableFormatOptionList>)this.options.Builder)?.Build() ?? this.options.Value), CopyTrackerToken);
        try
        {
          return GPEmit.Instance.ExternalTableFormat(this.expr.GetValue(), ((IBuilder<GPExternalTableFormatOptionList>)this.options.Builder)?.Build() ?? this.options.Value, Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
    /// <summary>
    /// Validates inside the this(...) argument list, so a null keyword or expression throws before
    /// the delegated constructor runs. MemberValidation only returns true or throws, so format
    /// passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal GPExternalTableFormat(SqlKeyword format, SqlExpr expr, Option<GPExternalTableFormatOptionList> options)
      : this(MemberValidation(format, expr) ? format : null,expr, options,0) { }
    /// <summary>
    /// Checks Format before Expr and puts the failing member's name in the exception.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword format, SqlExpr expr)
    {
      if (format == null) throw new ArgumentNullException("Format", "GPExternalTableFormat must not contain null members.");
      if (expr == null) throw new ArgumentNullException("Expr", "GPExternalTableFormat must not contain null members.");
      return true;
    }
    /// <summary>
    /// The unused int parameter only sets this overload apart from the validating one with the same
    /// first three parameters; it performs no null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected GPExternalTableFormat(SqlKeyword format, SqlExpr expr, Option<GPExternalTableFormatOptionList> options, int __filler) : base(0)
    {
      var init = InitToken; //force initialization of LanguageServices

      this.Format = format;
      this.Expr = expr;
      this.Options = options;
    }
    /// <summary>
    /// Applies the same validation to nodes that carry source location information; the base
    /// receives isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal GPExternalTableFormat(SqlKeyword format, SqlExpr expr, Option<GPExternalTableFormatOptionList> options, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(format, expr) ? format : null,expr, options) { }
    [ExcludeFromCodeCoverage]
    protected GPExternalTableFormat(ref LocationInfo locationInfo, SqlKeyword format, SqlExpr expr, Option<GPExternalTableFormatOptionList> options) : base(ref locationInfo, false)
    {
      var init = InitToken; //force initialization of LanguageServices

      this.Format = format;
      this.Expr = expr;
      this.Options = options;
    }
    /// <summary>
    /// These constructors build nodes without children: from a location with an explicit error
    /// flag, from raw text, from a location always marked as an error, or from a single atom.
    /// Format, Expr and Options keep their default values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected GPExternalTableFormat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      var init = InitToken; //force initialization of LanguageServices

    }
    [ExcludeFromCodeCoverage]
    protected internal GPExternalTableFormat(CommonAst.Sequence<PlainAtom> text) : base(text)
    {
      var init = InitToken; //force initialization of LanguageServices

    }
    [ExcludeFromCodeCoverage]
    protected internal GPExternalTableFormat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      var init = InitToken; //force initialization of LanguageServices

    }
    [ExcludeFromCodeCoverage]
    protected GPExternalTableFormat(PlainAtom node) : base(node)
    {
      var init = InitToken; //force initialization of LanguageServices

    }
    /// <summary>
    /// Binds every node of this type to the GP language services singleton.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return GPLanguageServices.Instance; } }
  }
}
