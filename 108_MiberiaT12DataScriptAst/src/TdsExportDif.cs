namespace Miberia.T12Data.Script.Ast
{
  using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

  public partial class TdsExportDif: TdsExportFile
  {
    /// <summary>Dif-Keyword slot of the CST tree representation.</summary>
    [AfterAttribute("Export")]
    readonly public TdsKeyword 
      Dif = null;
    /// <summary>
    /// Optional keyword for the byte-order-mark choice. Like Datalabels, it is an Option and may be
    /// empty.
    /// </summary>
    [AfterAttribute("Dif")]
    readonly public Option<TdsKeyword>
      BomOrNoBom = default;
    [AfterAttribute("BomOrNoBom")]
    readonly public Option<TdsKeyword>
      Datalabels = default;
    
    #region Helper code
    public const string 
      NodeName = "ExportDif";
    
    static NodeFactory factory = null;
    
    /// <summary>
    /// Identifies this node type's serializer. Data written with one key can only be read back by a
    /// serializer reporting the same key, so changing it makes earlier serialized trees unreadable.
    /// </summary>
    private const long uniqueKey = 639276723738553882;
    
    /// <summary>
    /// Only Export, Dif and File are required. BomOrNoBom and Datalabels are optional and are not
    /// checked. The first null one in that order is named in the exception.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TdsKeyword export, TdsKeyword dif , TdsFileOrDdName file)
    {
      string emptymember =
        export == null ? TdsExport.NodeName :
        dif == null ? "Dif" :
        file == null ? "File" :
        null;
      if (emptymember != null)
        throw new ArgumentNullException(emptymember, "TdsExportDif must not contain null members.");

      return true;
    }
    
    /// <summary>
    /// The trailing int only sets this overload apart from the LocationInfo one. The serializer
    /// passes 0 to it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsExportDif(Option<TdsOperator> point, TdsKeyword export, TdsKeyword dif, Option<TdsKeyword> bomOrNoBom, Option<TdsKeyword> datalabels, TdsFileOrDdName file) : this(MemberValidation(export, dif, file) ? point : default, export, dif, bomOrNoBom, datalabels, file, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdsExportDif(Option<TdsOperator> point, TdsKeyword export, TdsKeyword dif, Option<TdsKeyword> bomOrNoBom, Option<TdsKeyword> datalabels, TdsFileOrDdName file, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(export, dif, file) ? point : default, export, dif, bomOrNoBom, datalabels, file) { }

    [ExcludeFromCodeCoverage]
    protected TdsExportDif(Option<TdsOperator> point, TdsKeyword export, TdsKeyword dif , Option<TdsKeyword> bomOrNoBom, Option<TdsKeyword> datalabels , TdsFileOrDdName file, int __filler)
      : base(point, export, file, 0)
    {
      this.Dif = dif;
      this.BomOrNoBom = bomOrNoBom;
      this.Datalabels = datalabels;
    }

    /// <remarks version="clean">
    /// *Param(export, list=false, kind=Keyword, name=Export, priority=0)\n
    /// *Param(dif, list=false, kind=Keyword, name=Dif, priority=0)\n
    /// *Param(bomOrNoBom, list=false, kind=Keyword, name=BomOrNoBom, priority=0)\n
    /// *Param(datalabels, list=false, kind=Keyword, name=Datalabels, priority=0)\n
    /// *Param(file, list=false, kind=TdsFileOrDdName, name=File, priority=0)\n
    /// </remarks>
    [ExcludeFromCodeCoverage]
    protected
      TdsExportDif(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword export, TdsKeyword dif, Option<TdsKeyword> bomOrNoBom, Option<TdsKeyword> datalabels, TdsFileOrDdName file) : base(ref locationInfo, point, export, file)
    {
      this.Dif = dif;
      this.BomOrNoBom = bomOrNoBom;
      this.Datalabels = datalabels;
    }

    /// <summary>
    /// Builds a node with only a location. isError marks it as a parse-error placeholder rather
    /// than a real statement.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected
      TdsExportDif(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdsExportDif(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error-node constructor used by NodeFactory; it always passes isError = true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsExportDif(ref LocationInfo locationInfo) : base(ref locationInfo, true)

    {
    }
    
    [ExcludeFromCodeCoverage]
    protected 
      TdsExportDif(PlainAtom node) : base(node)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.ExportDif;

		/// <summary>
		/// Slot indexes follow source order: Point, Export, Dif, BomOrNoBom, Datalabels, File. They
		/// must stay in step with SlotCount, WriteChildren and Replace.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return Point.Fill(ref slot);
				case 1: return slot.Fill(Export);
				case 2: return slot.Fill(Dif);
				// The optional slots fill through their Option, so an absent keyword still takes
				// up its index.
				case 3: return BomOrNoBom.Fill(ref slot);
				case 4: return Datalabels.Fill(ref slot);
				case 5: return slot.Fill(File);
			}
			// Any index outside 0..5 throws, so callers must stay below SlotCount.
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

    /// <summary>Gets an object that allows the creation of <see cref="TdsExportDif"/> trees.</summary>
    [ExcludeFromCodeCoverage]
    public static new Factory<TdsExportDif, Builder> 
      Factory => 
      factory ?? (factory = new NodeFactory());

    /// <summary>
    /// The base-class copy hooks pass only point and file. BomOrNoBom and Datalabels stay as they
    /// are because their arguments stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override TdsExportFile CopyExportFile(Boolean? point, TdsFileOrDdName file, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(point, file: file, trackerTokenSource: trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    protected override TdsExport CopyExport(Boolean? point, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(point, trackerTokenSource: trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    protected override TdsStatWithPoint CopyStatWithPoint(Boolean? point, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(point, trackerTokenSource: trackerTokenSource);
    }

    /// <summary>Returns a copy of this node.</summary>
    ///<param name="point">Value for member <see cref="Point"/>.</param>
    ///<param name="bomOrNoBom">Value for member <see cref="BomOrNoBom"/>.</param>
    ///<param name="datalabels">Value for member <see cref="Datalabels"/>.</param>
    ///<param name="file">Value for member <see cref="File"/>.</param>
    /// <param name="trackerTokenSource">Information used to track replacement nodes of this copy operation.</param>
    [ExcludeFromCodeCoverage]
    public TdsExportDif Copy(
      Boolean? point = default, Boolean? bomOrNoBom = default, Boolean? datalabels = default, TdsFileOrDdName file = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
      // Each Boolean? works the same way: null keeps the current member, true inserts the fixed
      // keyword and false empties it. For example, Copy(datalabels: false) drops the labels
      // keyword and leaves the byte-order-mark keyword alone.
      var copy = TdsEmit.Instance.CreateExportDif(
        point != null
          ? point.Value
            ? (TdsOperator)Operator.Point
            : Option.Empty
          : Point, 
        Export, 
        Dif, 
        bomOrNoBom != null
          ? bomOrNoBom.Value
            ? (TdsKeyword)Keyword.BomOrNoBom
            : Option.Empty
          : BomOrNoBom, 
        datalabels != null
          ? datalabels.Value
            ? (TdsKeyword)Keyword.Datalabels
            : Option.Empty
          : Datalabels, 
        file != null
          ? file
          : File);
      // Registers the copy with the tracker so that later replacements can map it back to this
      // node.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Applies the replacer to all six slots in slot order, optional ones included, and returns a
      // new node.
      return TdsEmit.Instance.CreateExportDif(
        ctx.Apply<TdsOperator>(Point), 
        ctx.Apply<TdsKeyword>(Export), 
        ctx.Apply<TdsKeyword>(Dif), 
        ctx.Apply<TdsKeyword>(BomOrNoBom), 
        ctx.Apply<TdsKeyword>(Datalabels), 
        ctx.Apply<TdsFileOrDdName>(File)); 
    }
    #endregion
    
    #region Node's Factory
    [ExcludeFromCodeCoverage]
    new class NodeFactory : Factory<TdsExportDif, Builder>
    {
      protected override TdsExportDif CreateErrorNode(ref LocationInfo location)
      {
        return new TdsExportDif(ref location);
      }

      protected override TdsExportDif CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsExportDif(text);
      }

      public override Builder CreateBuilder(TdsExportDif node)
      {
        return new Builder(node);
      }
    }
    #endregion

        #region Serializer
    /// <summary>
    /// MEF exports this as an ISerializerDelegate, so it is found through composition.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<TdsExportDif>
    {
      public override long Key => TdsExportDif.uniqueKey;
      
      protected override void WriteChildren(TdsExportDif node, SerializerContext ctx)
      {
        // Write order is Point, Export, Dif, BomOrNoBom, Datalabels, File. CreateObject must read
        // in the same order.
        node.Point.Serialize(ctx);
        ctx.Write(node.Export);
        ctx.Write(node.Dif);
        // Optional members are written through their Option, so an absent keyword is recorded as
        // absent.
        node.BomOrNoBom.Serialize(ctx);
        node.Datalabels.Serialize(ctx);
        ctx.Write(node.File);
      }

      protected override TdsExportDif CreateObject(SerializerContext ctx)
      {
        // Reads fields in the order WriteChildren wrote them. The two optional keywords are read
        // with Option<TdsKeyword>.Read.
        return new TdsExportDif(
          Option<TdsOperator>.Read(ctx), 
          (TdsKeyword)ctx.Read(), 
          (TdsKeyword)ctx.Read(), 
          Option<TdsKeyword>.Read(ctx), 
          Option<TdsKeyword>.Read(ctx), 
          (TdsFileOrDdName)ctx.Read(), 0);
      }
    }
#endregion
    
    #region AST Builder
    [ExcludeFromCodeCoverage]
    new public class Builder:
      Zenletia.Common.AST.CompoundBuilder<TdsExportDif>
    {
      /// <summary>
      /// Each flag is null for "keep the origin's member", true for "add the keyword" and false for
      /// "remove it".
      /// </summary>
      private Boolean? point;
      private Boolean? bomOrNoBom;
      private Boolean? datalabels;
      private Member<TdsFileOrDdName> file;
      
      public Builder(TdsExportDif origin = null): base(origin)
      {
        if (origin != null)
        {
          // Only present members are recorded. Absent ones stay null, which Copy treats as "keep",
          // giving the same result.
          if (origin.Point.HasValue)
            this.point = true;
          if (origin.BomOrNoBom.HasValue)
            this.bomOrNoBom = true;
          if (origin.Datalabels.HasValue)
            this.datalabels = true;
          this.file.Value = origin.File;
        }
      }

      public override int TypeId => TdsConstants.ExportDif;
      public Boolean? Point
      {
        get => point;
        set
        {
          point = value;
          SetModified();
        }
      }
      public Boolean? BomOrNoBom
      {
        get => bomOrNoBom;
        set
        {
          bomOrNoBom = value;
          // Marks the builder as changed so the modification is picked up at build time.
          SetModified();
        }
      }
      public Boolean? Datalabels
      {
        get => datalabels;
        set
        {
          datalabels = value;
          SetModified();
        }
      }
      /// <summary>Gets or set the value of the File-member.</summary>
      /// <remarks>Throws ArgumentNullException if a null value is set.</remarks>
      public TdsFileOrDdName File
      {
        get => this.file.Value;
        // Null is rejected here, so File can only be unset on a builder created without an origin.
        set { this.file.SetValue(value ?? throw new ArgumentNullException("value", "File value can't be null."), this); }
      }
      
      /// <summary>Returns access to the builder for the File-member.</summary>
      /// <remarks>
      /// Will set the File-member as modified and will recursively call BuiltValues on its builder during build.\n
      /// If the <see cref="TBuilder"/> requires a validation member it will be set with the builder itself.
      /// </remarks>
      public TBuilder GetFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode: TdsFileOrDdName where
          TBuilder: BaseBuilder, IAstBuilder<TNode> =>
        GetBuilder(factory, ref file);
      
      /// <summary>Returns access to the builder for the File-member.</summary>
      /// <remarks>
      /// Will set the File-member as modified and will recursively call BuiltValues on its builder during build.\n
      /// Equivalent to GetFileBuilder(TdsFileOrDdName.Factory)
      /// </remarks>
      public TdsFileOrDdName.Builder GetFileBuilder() => GetFileBuilder(TdsFileOrDdName.Factory);

      /// <summary>Sets the specified builder for the File-member.</summary>
      /// <remarks>
      /// Will set the File-member as modified and will recursively call BuiltValues on its builder during build.
      /// </remarks>
      public void SetFileBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: TdsFileOrDdName => 
        file.SetBuilder(builder, this);

      /// <summary>Returns an slot accessor for the File-member that builds recursively by finding the root builder.</summary>
      /// <remarks>
      /// This is probably not the method you are looking for. Please consider using GetFileBuilder or SetFileBuilder.
      /// </remarks>
      public MemberProxy<TdsFileOrDdName>
        GetFileSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.file);

      protected override TdsExportDif
        BuildImpl()
      {
        // With an origin, the builder copies it, so Export and Dif always come from the origin and
        // unset flags keep its keywords.
        if (base.Origin != null)
          return base.Origin.Copy(point, bomOrNoBom, datalabels, file.GetValue(), CopyTrackerToken);

        try
        {
          // Without an origin, File is required. The three flags are passed on as they are,
          // including null.
          return TdsEmit.Instance.ExportDif(
            file.GetValue(), 
            point, 
            bomOrNoBom, 
            datalabels, 
            Comments);
        }
        catch (ArgumentNullException ex)
        {
          // Turns a null-member failure from the emitter into the builder's missing-member error.
          throw base.GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }
}
