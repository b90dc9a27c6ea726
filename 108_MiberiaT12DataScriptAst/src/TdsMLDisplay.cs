/*
 * Represents a Multi Load DISPLAY statement as an immutable syntax-tree node with six children: an
 * optional leading point operator, the DISPLAY keyword, a text literal, an optional TO keyword,
 * the FILE keyword and a file path. Nodes are made through validated constructors, through TdsEmit
 * via Copy and Replace, or through the nested Builder, which edits only the point flag, text, TO
 * flag and file path. The Serializer writes the children in the same order that GetSlot exposes
 * them, and CreateObject reads them back in that order. The serializer therefore has to keep
 * writes and reads aligned.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast {

  #region ParseTree
  [Category("Multi Load", true, false)]
  [GrammarElement("DISPLAY", true, false)]
  public class TdsMLDisplay : TdsStatWithPoint, IMLoadAst {
    
    /// <summary>
    /// Checks the four required members in declaration order and throws for the first null one, so
    /// a node missing both Text and File reports Text. It returns true so that it can run inside a
    /// constructor-chaining expression, before the base constructor is reached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
      TdsKeyword display,
      TdsLiteral text,
      TdsKeyword file,
      TdsPath fileId)
    {
      // The point and TO members are Option values and are never checked here; an empty Option is
      // a legal value.
      string paramName =
        display == null ? $"{nameof(Display)}" :
        text == null ? $"{nameof(Text)}" :
        file == null ? $"{nameof(File)}" :
        fileId == null ? $"{nameof(FileId)}" :
        null;
      
      if (paramName != null)
        throw new ArgumentNullException(paramName, $"{nameof(TdsMLDisplay)} must not contain null members.");
      return true;
    }

    public readonly TdsKeyword Display;
    public readonly TdsLiteral Text;
    public readonly Option<TdsKeyword> To;
    public readonly TdsKeyword File;
    public readonly TdsPath FileId;

    /// <summary>
    /// Validation runs as a side effect of choosing the point argument. The trailing 0 selects the
    /// protected overload below rather than calling this one again.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsMLDisplay(Option<TdsOperator> point, TdsKeyword display, TdsLiteral text, Option<TdsKeyword> to, TdsKeyword file, TdsPath fileId) : this(MemberValidation(display, text, file, fileId) ? point : default, display, text, to, file, fileId, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdsMLDisplay(Option<TdsOperator> point, TdsKeyword display, TdsLiteral text, Option<TdsKeyword> to, TdsKeyword file, TdsPath fileId, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(display, text, file, fileId) ? point : default, display, text, to, file, fileId) { }

    /// <summary>
    /// The unused int parameter only gives this overload a distinct signature from the validating
    /// internal one. Serializer.CreateObject also uses it, so deserialized nodes skip
    /// MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsMLDisplay(Option<TdsOperator> point, TdsKeyword display, TdsLiteral text, Option<TdsKeyword> to, TdsKeyword file, TdsPath fileId, int __filler)
      : base(point, 0)
    {
      this.Display = display;
      this.Text = text;
      this.To = to;
      this.File = file;
      this.FileId = fileId;
    }

    [ExcludeFromCodeCoverage]
    protected TdsMLDisplay(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword display, TdsLiteral text, Option<TdsKeyword> to, TdsKeyword file, TdsPath fileId)
      : base(ref locationInfo, point)
    {
      this.Display = display;
      this.Text = text;
      this.To = to;
      this.File = file;
      this.FileId = fileId;
    }

    /// <summary>
    /// The error-node constructors leave every member unset. Code that reads Display, Text, File or
    /// FileId on such a node must expect null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsMLDisplay(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal TdsMLDisplay(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal TdsMLDisplay(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected TdsMLDisplay(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.MLDisplay; } }

    /// <summary>
    /// Slot indices follow source order: 0 is the point and 5 is the file path. Optional members
    /// fill their slot through Option.Fill instead of slot.Fill. SlotCount must stay equal to the
    /// number of cases here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch(index) {
        case 0: return this.Point.Fill(ref slot);
        case 1: return slot.Fill(this.Display);
        case 2: return slot.Fill(this.Text);
        case 3: return this.To.Fill(ref slot);
        case 4: return slot.Fill(this.File);
        case 5: return slot.Fill(this.FileId);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 6; } }

    public const string NodeName = "MLDisplay";
    
    private const long uniqueKey = 639276723738994388L;
    
    /// <summary>
    /// The factory is created lazily on first access and cached in the static field below.
    /// </summary>
    public static Factory<TdsMLDisplay, Builder> Factory { [ExcludeFromCodeCoverage]get { return factory ?? (factory = new NodeFactory()); } }
    private static NodeFactory factory = null;

    /// <summary>
    /// Passes null or no value for every member except point, so the copy keeps its own text, TO
    /// and file path and may change only the point operator.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource) => this.Copy(point, null, default(bool?), null, trackerTokenSource);

    /// <summary>
    /// A null or unset argument keeps the current member. For the two flags, true inserts the fixed
    /// Point operator or TO keyword and false removes it. Display and File are always carried over
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsMLDisplay Copy(bool? point=default(bool?),
                             TdsLiteral text=null,
                             bool? to=default(bool?),
                             TdsPath fileId=null, ICopyTrackerTokenSource trackerTokenSource = null) 
    {
      TdsMLDisplay copy = TdsEmit.Instance.CreateMLDisplay(
            point.HasValue ? ( point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty ) : this.Point,
            this.Display,
        
            text == null ? this.Text : text,
            to.HasValue ? ( to.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.To : (Option<TdsKeyword>)Option.Empty ) : this.To,
            this.File,
        
            fileId ?? this.FileId);
      
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    
    /// <summary>
    /// Runs the replacer over all six children in slot order, including the keywords that Copy
    /// cannot change, and emits a new node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return TdsEmit.Instance.CreateMLDisplay(
            ctx.Apply(this.Point),
            ctx.Apply(this.Display),
            ctx.Apply(this.Text),
            ctx.Apply(this.To),
            ctx.Apply(this.File),
            ctx.Apply(this.FileId));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsMLDisplay, Builder> {
      protected override TdsMLDisplay CreateErrorNode(ref LocationInfo location) { return new TdsMLDisplay(ref location); }
      protected override TdsMLDisplay CreateErrorNode(Sequence<PlainAtom> text) { return new TdsMLDisplay(text); }
      public override Builder CreateBuilder(TdsMLDisplay node) { return new Builder(node); }
    }

    #region Serialization

    /// <summary>
    /// Discovered through MEF export. Key ties serialized data to this type, so changing uniqueKey
    /// would stop previously written data from mapping back to TdsMLDisplay.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsMLDisplay> {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(TdsMLDisplay node, SerializerContext ctx) {
        node.Point.Serialize(ctx);
        ctx.Write(node.Display);
        ctx.Write(node.Text);
        node.To.Serialize(ctx);
        ctx.Write(node.File);
        ctx.Write(node.FileId);
      }

      /// <summary>
      /// Reads must mirror WriteChildren exactly: Option-wrapped members use Option.Read, and the
      /// others are cast from ctx.Read in the same sequence.
      /// </summary>
      protected override TdsMLDisplay CreateObject(SerializerContext ctx) {
        return new TdsMLDisplay(
          Option<TdsOperator>.Read(ctx),
          (TdsKeyword)ctx.Read(),
          (TdsLiteral)ctx.Read(),
          Option<TdsKeyword>.Read(ctx),
          (TdsKeyword)ctx.Read(),
          (TdsPath)ctx.Read(),
          0
        );
      }
    }

    #endregion Serialization

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsMLDisplay> {
      /// <summary>
      /// Null means the origin's point is kept, and true or false forces it on or off when the
      /// builder calls Copy.
      /// </summary>
      private bool? point;
      public bool? Point { get { return this.point; } set { this.point = value; SetModified(); } }
      
      private TdsLiteral text;
      /// <summary>
      /// A null text is rejected only when there is no origin. With an origin, null tells Copy to
      /// keep the origin's text.
      /// </summary>
      public TdsLiteral Text { get { return this.text; } set { if(this.Origin == null && value == null) throw new ArgumentNullException("value", "Text value can't be null."); this.text = value; SetModified(); } }
      
      private bool? to;
      public bool? To { get { return this.to; } set { this.to = value; SetModified(); } }
      
      
      public Builder(TdsMLDisplay origin = null) : base(origin) {
        if(origin != null) {
          // The flag is set only to true when the origin has the member. An origin without it
          // leaves the flag null, which keeps the origin's empty value when the builder calls
          // Copy.
          if(origin.Point.HasValue)
            this.point = origin.Point.HasValue;
          this.text = origin.Text;
          if(origin.To.HasValue)
            this.to = origin.To.HasValue;
          this.fileId.Value = origin.FileId;
        }
      }

      public override int TypeId { [ExcludeFromCodeCoverage]get { return TdsConstants.MLDisplay; } }
      
      /// <summary>
      /// Holds either a plain TdsPath value or a nested builder. BuildImpl prefers building from
      /// the nested builder when one is set.
      /// </summary>
      private Member<TdsPath> fileId;
      public TdsPath FileId { get { return this.fileId.Value; }
                                          [ExcludeFromCodeCoverage]set { this.fileId.SetValue(value ?? throw new ArgumentNullException("value", "FileId value can't be null."), this); } }
      [ExcludeFromCodeCoverage]
      public TBuilder GetFileIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsPath where TBuilder: BaseBuilder, IAstBuilder<TNode> {
        return base.GetBuilder<TdsPath, TNode, TBuilder>(factory, ref this.fileId);
      }

      public TdsPath.Builder GetFileIdBuilder() {
        return this.GetFileIdBuilder<TdsPath, TdsPath.Builder>(TdsPath.Factory);
      }

      /// <summary>
      /// Attaches a child builder for the file path; BuildImpl then uses its Build result in place
      /// of the stored value.
      /// </summary>
      public void SetFileIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsPath {
        this.fileId.SetBuilder(builder, this);
      }
      
      [ExcludeFromCodeCoverage]
      public MemberProxy<TdsPath> GetFileIdSlot() {
        return BaseBuilder.CreateMemberProxy<Builder, TdsPath>(this, builder => ref builder.fileId);
      }
      
      /// <summary>
      /// With an origin, the builder derives the result through Copy, so unset fields stay as they
      /// were and the copy token is passed on. Without an origin, it emits a fresh node that
      /// includes the builder's comments.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override TdsMLDisplay BuildImpl() {
        if(this.Origin != null)
          return this.Origin.Copy(this.point, this.text, this.to, this.fileId.Builder?.Build() ?? this.fileId.Value, this.CopyTrackerToken);
        try {
          return TdsEmit.Instance.MLDisplay(this.text, this.point, this.to, this.fileId.Builder?.Build() ?? this.fileId.Value, this.Comments);
        } catch (ArgumentNullException ex) {
          throw this.GetMissingMemberException(ex);
        }
      }
    }

    #endregion Builder
  }
  #endregion ParseTree
}
