/*
 * Models the parenthesized option list of the external table FORMAT clause: left and right
 * punctuators around an optional GPFormatOptionsList. GPExternalTableFormat.Options holds a node
 * of this type. GetSlot exposes Lpar, Options and Rpar in that order, and Copy and Replace rebuild
 * through GPEmit.Instance. The nested Serializer writes and reads the three children in matching
 * order, and the Builder edits only the inner options. Both parentheses must be non-null when a
 * node is built through the validating constructors.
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
  public class GPExternalTableFormatOptionList : GPCompound
  {
    /// <summary>
    /// Creates the NodeFactory on first access and returns that same instance afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static new CommonAst.Factory<GPExternalTableFormatOptionList, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    public readonly SqlPunctuator Lpar;
    public readonly Option<GPFormatOptionsList> Options;
    public readonly SqlPunctuator Rpar;
    public const string NodeName = "ExternalTableFormatOptionList";
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return GPConstants.ExternalTableFormatOptionList; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot order is Lpar, Options, Rpar, matching SlotCount, Replace and the serializer. Options
      // fills its slot through Option's own Fill, and any index outside 0 to 2 throws.
      switch (index)
      {
        case 0: return slot.Fill(Lpar);
        case 1: return this.Options.Fill(ref slot);
        case 2: return slot.Fill(Rpar);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }
    /// <summary>
    /// Keeps both parentheses and changes only the inner options. A null argument keeps the current
    /// Options, while any Option passed replaces it. The copy is registered through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public GPExternalTableFormatOptionList Copy(
       Option<GPFormatOptionsList>? options = null
      , ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
      var copy = GPEmit.Instance.CreateExternalTableFormatOptionList(Lpar, options ?? Options, Rpar);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    /// <summary>
    /// Unlike Copy, this lets the replacer context substitute the parentheses as well as the
    /// options.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return GPEmit.Instance.CreateExternalTableFormatOptionList(ctx.Apply(Lpar), ctx.Apply(Options), ctx.Apply(Rpar));
    }
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<GPExternalTableFormatOptionList, Builder>
    {
      protected override GPExternalTableFormatOptionList CreateErrorNode(ref LocationInfo location) { return new GPExternalTableFormatOptionList(ref location); }
      protected override GPExternalTableFormatOptionList CreateErrorNode(CommonAst.Sequence<CommonAst.PlainAtom> text) { return new GPExternalTableFormatOptionList(text); }
      public override Builder CreateBuilder(GPExternalTableFormatOptionList node) { return new Builder(node); }
    }
    /// <summary>
    /// Returned as Serializer.Key to identify this node type to the serialization framework.
    /// </summary>
    private const long uniqueKey = 639276723827950683;
    /// <summary>
    /// Exported as an ISerializerDelegate for discovery by the composition container; nothing here
    /// constructs it directly.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1812:AvoidUninstantiatedInternalClasses")]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : Compound.CompoundSerializer<GPExternalTableFormatOptionList>
    {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(GPExternalTableFormatOptionList node, SerializerContext ctx)
      {
        ctx.Write(node.Lpar);
        node.Options.Serialize(ctx);
        ctx.Write(node.Rpar);
      }
      /// <summary>
      /// Reads Lpar, Options and Rpar in write order. The 0 selects the constructor that skips
      /// MemberValidation.
      /// </summary>
      protected override GPExternalTableFormatOptionList CreateObject(SerializerContext ctx)
      {
        return new GPExternalTableFormatOptionList(
           (SqlPunctuator)ctx.Read()
          ,Zenletia.Common.AST.Option<GPFormatOptionsList>.Read(ctx)
          ,(SqlPunctuator)ctx.Read()
          ,0);
      }
    }
    /// <summary>
    /// Holds only the inner options member, so Lpar and Rpar come from the origin node or, for a
    /// fresh node, from GPEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<GPExternalTableFormatOptionList>
    {
      private Member<GPFormatOptionsList> options;
      /// <summary>
      /// Copies the origin's inner list only when it has one, so an absent list leaves the member
      /// unset.
      /// </summary>
      public Builder(GPExternalTableFormatOptionList origin = null) : base(origin)
      {
        if (origin != null)
        {
          if(origin.Options.HasValue) {
            this.options.Value = origin.Options.Value;
          }
        }
      }
      public override int TypeId { get { return GPConstants.ExternalTableFormatOptionList; } }
      public GPFormatOptionsList Options
      {
        get { return this.options.Value; }
        // Accepts null, which leaves the inner options list unset.
        set { this.options.SetValue(value, this); }
      }
      public TBuilder GetOptionsBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : GPFormatOptionsList where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder<GPFormatOptionsList, TNode, TBuilder>(factory, ref this.options);
      }
      /// <summary>
      /// Convenience overload that passes GPFormatOptionsList.Factory, so callers get a
      /// GPFormatOptionsList.Builder without naming type arguments.
      /// </summary>
      public GPFormatOptionsList.Builder GetOptionsBuilder()
      {
        return this.GetOptionsBuilder<GPFormatOptionsList, GPFormatOptionsList.Builder>(GPFormatOptionsList.Factory);
      }
      public void SetOptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPFormatOptionsList
      {
        this.options.SetBuilder(builder, this);
      }
      public MemberProxy<GPFormatOptionsList> GetOptionsSlot()
      {
        return CreateMemberProxy(this, (builder) => ref builder.options);
      }
      protected override GPExternalTableFormatOptionList BuildImpl()
      {
        // With an origin, Origin.Copy keeps both parentheses and the copy tracker token, and
        // receives the sub-builder's result if one is set, else the stored value, wrapped with
        // Option.New. Without an origin, GPEmit.Instance.ExternalTableFormatOptionList builds the
        // node with the builder's Comments.
        if(Origin != null) return Origin.Copy(Option.New(((IBuilder<GPFormatOptionsList>)this.options.Builder)?.Build() ?? this.options.Value), CopyTrackerToken);
        try
        {
          return GPEmit.Instance.ExternalTableFormatOptionList(((IBuilder<GPFormatOptionsList>)this.options.Builder)?.Build() ?? this.options.Value, Comments);
        }
        catch (ArgumentNullException ex)
        {
          // Turns an ArgumentNullException from node creation into the builder's missing-member
          // exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
    /// <summary>
    /// Validation runs inside the this(...) arguments, so a null parenthesis throws before any
    /// field is set; lpar passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal GPExternalTableFormatOptionList(SqlPunctuator lpar, Option<GPFormatOptionsList> options, SqlPunctuator rpar)
      : this(MemberValidation(lpar, rpar) ? lpar : null,options, rpar,0) { }
    /// <summary>
    /// Checks Lpar before Rpar and names the failing member in the exception.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlPunctuator lpar, SqlPunctuator rpar)
    {
      if (lpar == null) throw new ArgumentNullException("Lpar", "GPExternalTableFormatOptionList must not contain null members.");
      if (rpar == null) throw new ArgumentNullException("Rpar", "GPExternalTableFormatOptionList must not contain null members.");
      return true;
    }
    /// <summary>
    /// The unused int parameter only sets this overload apart from the validating one; it performs
    /// no null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected GPExternalTableFormatOptionList(SqlPunctuator lpar, Option<GPFormatOptionsList> options, SqlPunctuator rpar, int __filler) : base(0)
    {
      this.Lpar = lpar;
      this.Options = options;
      this.Rpar = rpar;
    }
    /// <summary>
    /// Applies the same validation to nodes that carry source location information, with isError
    /// false passed to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal GPExternalTableFormatOptionList(SqlPunctuator lpar, Option<GPFormatOptionsList> options, SqlPunctuator rpar, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : null,options, rpar) { }
    [ExcludeFromCodeCoverage]
    protected GPExternalTableFormatOptionList(ref LocationInfo locationInfo, SqlPunctuator lpar, Option<GPFormatOptionsList> options, SqlPunctuator rpar) : base(ref locationInfo, false)
    {
      this.Lpar = lpar;
      this.Options = options;
      this.Rpar = rpar;
    }
    /// <summary>
    /// These constructors build nodes without children, from a location with an error flag, from
    /// raw text, from a location marked as an error, or from a single atom.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected GPExternalTableFormatOptionList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {

    }
    [ExcludeFromCodeCoverage]
    protected internal GPExternalTableFormatOptionList(CommonAst.Sequence<PlainAtom> text) : base(text)
    {

    }
    [ExcludeFromCodeCoverage]
    protected internal GPExternalTableFormatOptionList(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {

    }
    [ExcludeFromCodeCoverage]
    protected GPExternalTableFormatOptionList(PlainAtom node) : base(node)
    {

    }
  }
}
