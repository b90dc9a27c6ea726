namespace Miberia.T12Data.Script.Ast
{
  using System;
  using System.ComponentModel.Composition;
  using System.ComponentModel.Composition.Hosting;
  using System.Diagnostics.CodeAnalysis;
  
  using Zenletia.Common;
  using Zenletia.Common.Tools;
  using Zenletia.Common.AST;
  using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using SnowFlake.Common.Script.Ast;

  public partial class TdsExportData: TdsExportFile
  {
    /// <summary>Data-Keyword slot of the CST tree representation.</summary>
    [AfterAttribute("Export")]
    readonly public TdsKeyword 
      Data = null;
    
    #region Helper code
    /// <summary>
    /// Name under which this node kind is known, parallel to TdsExport.NodeName used in
    /// MemberValidation.
    /// </summary>
    public const string 
      NodeName = "ExportData";
    
    static NodeFactory factory = null;
    
    /// <summary>
    /// Identifies this node type's serializer. Data written with one key can only be read back by a
    /// serializer reporting the same key, so changing it makes earlier serialized trees unreadable.
    /// </summary>
    private const long uniqueKey = 639276723738550366;
    
    /// <summary>
    /// Checks members in the order Export, Data, File and names only the first null one found. For
    /// example, if both data and file are null, the exception names "Data".
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TdsKeyword export, TdsKeyword data , TdsFileOrDdName file)
    {
      string emptymember =
        export == null ? TdsExport.NodeName :
        data == null ? "Data" :
        file == null ? "File" :
        null;
      if (emptymember != null)
        throw new ArgumentNullException(emptymember, "TdsExportData must not contain null members.");

      return true;
    }
    
    /// <summary>
    /// The trailing int only sets this overload apart from the LocationInfo one. The serializer
    /// passes 0 to it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsExportData(Option<TdsOperator> point, TdsKeyword export, TdsKeyword data, TdsFileOrDdName file) : this(MemberValidation(export, data, file) ? point : default, export, data, file, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdsExportData(Option<TdsOperator> point, TdsKeyword export, TdsKeyword data, TdsFileOrDdName file, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(export, data, file) ? point : default, export, data, file) { }

    [ExcludeFromCodeCoverage]
    protected TdsExportData(Option<TdsOperator> point, TdsKeyword export, TdsKeyword data , TdsFileOrDdName file, int __filler)
      : base(point, export, file, 0)
    {
      this.Data = data;
    }

    /// <remarks version="clean">
    /// *Param(export, list=false, kind=Keyword, name=Export, priority=0)\n
    /// *Param(data, list=false, kind=Keyword, name=Data, priority=0)\n
    /// *Param(file, list=false, kind=TdsFileOrDdName, name=File, priority=0)\n
    /// </remarks>
    [ExcludeFromCodeCoverage]
    protected
      TdsExportData(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword export, TdsKeyword data, TdsFileOrDdName file) : base(ref locationInfo, point, export, file)
    {
      this.Data = data;
    }

    /// <summary>
    /// Builds a node with only a location. isError marks it as a parse-error placeholder rather
    /// than a real statement.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected
      TdsExportData(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdsExportData(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error-node constructor used by NodeFactory; it always passes isError = true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsExportData(ref LocationInfo locationInfo) : base(ref locationInfo, true)

    {
    }
    
    [ExcludeFromCodeCoverage]
    protected 
      TdsExportData(PlainAtom node) : base(node)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.ExportData;

		/// <summary>
		/// Slot indexes follow source order: Point, Export, Data, File. They must stay in step with
		/// SlotCount, WriteChildren and Replace.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Point is optional, so it fills the slot through its Option instead of slot.Fill.
				case 0: return Point.Fill(ref slot);
				case 1: return slot.Fill(Export);
				case 2: return slot.Fill(Data);
				case 3: return slot.Fill(File);
			}
			// Any index outside 0..3 throws, so callers must stay below SlotCount.
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

    /// <summary>Gets an object that allows the creation of <see cref="TdsExportData"/> trees.</summary>
    [ExcludeFromCodeCoverage]
    public static new Factory<TdsExportData, Builder> 
      Factory => 
      factory ?? (factory = new NodeFactory());

    /// <summary>
    /// The base-class copy hooks all route to Copy, so copying through any base type keeps Data and
    /// Export unchanged.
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
    ///<param name="file">Value for member <see cref="File"/>.</param>
    /// <param name="trackerTokenSource">Information used to track replacement nodes of this copy operation.</param>
    [ExcludeFromCodeCoverage]
    public TdsExportData Copy(
      Boolean? point = default, TdsFileOrDdName file = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
      // For point, null keeps the current Point, true inserts the point operator and false removes
      // it. For file, null keeps File. Export and Data are always carried over from this node.
      var copy = TdsEmit.Instance.CreateExportData(
        point != null
          ? point.Value
            ? (TdsOperator)Operator.Point
            : Option.Empty
          : Point, 
        Export, 
        Data, 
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
      // Applies the replacer to each slot in slot order and builds a new node rather than changing
      // this one.
      return TdsEmit.Instance.CreateExportData(
        ctx.Apply<TdsOperator>(Point), 
        ctx.Apply<TdsKeyword>(Export), 
        ctx.Apply<TdsKeyword>(Data), 
        ctx.Apply<TdsFileOrDdName>(File)); 
    }
    #endregion
    
    #region Node's Factory
    /// <summary>
    /// Error nodes made here come from either a location or raw text, so a broken statement can
    /// still stand in the tree.
    /// </summary>
    [ExcludeFromCodeCoverage]
    new class NodeFactory : Factory<TdsExportData, Builder>
    {
      protected override TdsExportData CreateErrorNode(ref LocationInfo location)
      {
        return new TdsExportData(ref location);
      }

      protected override TdsExportData CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsExportData(text);
      }

      public override Builder CreateBuilder(TdsExportData node)
      {
        return new Builder(node);
      }
    }
    #endregion

        #region Serializer
    /// <summary>
    /// MEF exports this as an ISerializerDelegate, so it is found through composition rather than
    /// registered by hand.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<TdsExportData>
    {
      public override long Key => TdsExportData.uniqueKey;
      
      protected override void WriteChildren(TdsExportData node, SerializerContext ctx)
      {
        // Write order is Point, Export, Data, File. CreateObject reads in exactly this order, so
        // the two must change together.
        node.Point.Serialize(ctx);
        ctx.Write(node.Export);
        ctx.Write(node.Data);
        ctx.Write(node.File);
      }

      protected override TdsExportData CreateObject(SerializerContext ctx)
      {
        // Reads fields in the order WriteChildren wrote them, and uses the __filler overload,
        // which skips location info.
        return new TdsExportData(
          Option<TdsOperator>.Read(ctx), 
          (TdsKeyword)ctx.Read(), 
          (TdsKeyword)ctx.Read(), 
          (TdsFileOrDdName)ctx.Read(), 0);
      }
    }
#endregion
    
    #region AST Builder
    [ExcludeFromCodeCoverage]
    new public class Builder:
      Zenletia.Common.AST.CompoundBuilder<TdsExportData>
    {
      /// <summary>
      /// null means leave Point as the origin has it. true or false sets or clears it when the node
      /// is built.
      /// </summary>
      private Boolean? point;
      private Member<TdsFileOrDdName> file;
      
      public Builder(TdsExportData origin = null): base(origin)
      {
        if (origin != null)
        {
          // Only a present Point is recorded. An absent one stays null, which Copy also treats as
          // "keep", so the result is the same.
          if (origin.Point.HasValue)
            this.point = true;
          this.file.Value = origin.File;
        }
      }

      public override int TypeId => TdsConstants.ExportData;
      public Boolean? Point
      {
        get => point;
        set
        {
          point = value;
          // Marks the builder as changed so the modification is picked up at build time.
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

      protected override TdsExportData
        BuildImpl()
      {
        // With an origin, the builder copies it. Unset members keep the origin's values, and
        // Export and Data come from the origin.
        if (base.Origin != null)
          return base.Origin.Copy(point, file.GetValue(), CopyTrackerToken);

        try
        {
          // Without an origin, File must have been given. Export and Data are not taken from the
          // builder.
          return TdsEmit.Instance.ExportData(
            file.GetValue(), 
            point, 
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
