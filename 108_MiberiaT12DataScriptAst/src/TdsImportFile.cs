/*
 * Models an IMPORT statement that reads a report-format text file, holding an optional POINT
 * operator, the IMPORT keyword and the file name. The Builder collects the point flag and the
 * file, then produces a node either by copying its origin or through TdsEmit. The Serializer
 * writes the children in a fixed order and reads them back in that same order, and GetSlot exposes
 * the same three children by index. Copy and Replace always create new nodes through TdsEmit, and
 * the I/O members report the statement as a text-format read of its file.
 */
#pragma warning disable CA1822 // Mark members as static
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.T12Data.Sql.Ast;

using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
   /// <summary>
   /// Represents an <see cref="ITdsScriptStatement"/> that extracts data from a report-formatted file.
   /// </summary>
   public class TdsImportFile : TdsImport, ITdsScriptTopLevelStatement, ITdsScriptIo
   {
      #region Members
      /// <summary>
      /// The data file to import from.
      /// </summary>
      public readonly TdsFileOrDdName File;

      public new const string NodeName = "ImportFile";

      private static NodeFactory? factory;

      /// <summary>
      /// Serialization key returned by Serializer.Key, which ties serialized data to this node
      /// type; it must stay distinct from the keys of other node types.
      /// </summary>
      private const long uniqueKey = 639276723738610652L;
      #endregion

      #region Node Specification
      /// <summary>
      /// The same file node is returned by GetIoFile, so both the base-class view and the I/O view
      /// see one file.
      /// </summary>
      public override TdsFileOrDdName GetFile() => File;

      /// <inheritdoc />
      public bool IsWrite => false;

      /// <inheritdoc />
      public ScriptIoFormatKind Format => ScriptIoFormatKind.Text;

      /// <inheritdoc />
      public string FormatNative => "report";

      /// <inheritdoc />
      public TdsFileOrDdName? GetIoFile() => GetFile();

      /// <inheritdoc />
      public void Accept(IScriptIoVisitor visitor) => visitor.Record(this);

      /// <inheritdoc />
      public void Leave(IScriptIoVisitor visitor) { }

      /// <inheritdoc />
      public System.Collections.Generic.IEnumerable<ShellVariableSite> ExtractBindings()
      {
         // Each filename part whose text starts with '$' becomes an argument-position shell
         // variable site. For example, parts "$DIR" and "/in.txt" yield a single site for "$DIR",
         // and parts with null text are skipped.
         foreach (TdsLiteral p in File.Filename.Parts)
            if (p.Text is { } t && t.StartsWith('$'))
               yield return new ShellVariableSite(t, ShellVariableSitePosition.Argument);
      }
      #endregion
      #region static Members
      #region Embedded Classes

      #region Builder
      /// <summary>
      /// A Builder for the <see cref="TdsImportFile"/> class.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public class Builder : CompoundBuilder<TdsImportFile>
      {
         #region Locals
         /// <summary>
         /// Null means the point state is unset rather than false, and Copy treats null as keeping
         /// the origin's current Point.
         /// </summary>
         private bool? point = null;
         private BaseBuilder.Member<TdsFileOrDdName> file;
         #endregion
         /// <summary>
         /// Constructs an instance of the <see cref="Builder"/> class.
         /// </summary>
         /// <param name="origin">Original node to be used to initializing the builder.</param>
         public Builder(TdsImportFile? origin = null) : base(origin)
         {
            if (origin is not null)
            {
               // The flag is set to true only when the origin has a POINT operator; otherwise it
               // stays null and the origin's value is carried over at build time.
               if (origin.Point is { HasValue: true })
                  point = origin.Point.HasValue;
               file.Value = origin.File;
            }
         }
         /// <inheritdoc/>
         public override int TypeId => TdsConstants.ImportFile;

         /// <summary>
         /// Represents the POINT keyword before the IMPORT statement.
         /// </summary>
         public bool? Point
         {
            get => point;
            // SetModified records the change even when the new value equals the old one.
            set { point = value; SetModified(); }
         }
         /// <summary>
         /// The data file to import from.
         /// </summary>
         public TdsFileOrDdName? File
         {
            get => file.Value!;
            // Assigning null throws immediately instead of failing later at build time.
            set => file.SetValue(value ?? throw new ArgumentNullException(nameof(value), "File value can't be null."), this);
         }
         /// <summary>
         /// Gets the builder corresponding to the File member. 
         /// </summary>
         /// <typeparam name="TNode">The type of node assocatied with <paramref name="factory"/></typeparam>
         /// <typeparam name="TBuilder">The type of associated builder.</typeparam>
         /// <param name="factory">The factory to use to create the builder instance.</param>
         /// <returns>The builder instance for the corresponding member.</returns>
         public TBuilder GetFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsFileOrDdName where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref file);
         /// <summary>
         /// Gets the builder corresponding to the File member. 
         /// </summary>
         /// <returns>The builder instance for the corresponding member.</returns>
         public TdsFileOrDdName.Builder GetFileBuilder() => GetFileBuilder(TdsFileOrDdName.Factory);
         /// <summary>
         /// Sets a builder to the File member.
         /// </summary>
         /// <typeparam name="TNode">The type of node associated with the <paramref name="builder"/></typeparam>
         /// <param name="builder">The builder to set to the corresponding member. Can't be <c>null</c></param>
         public void SetFileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsFileOrDdName => file.SetBuilder(builder, this);
         /// <summary>
         /// Gets a proxy for the File member.
         /// </summary>
         public MemberProxy<TdsFileOrDdName> GetFileSlot() => CreateMemberProxy(this, static an => ref an.file);

         /// <inheritdoc/>
         protected override TdsImportFile BuildImpl()
         {
            // When there is an origin, the node is produced by Copy, so unchanged members are
            // reused and the copy is linked to the origin through CopyTrackerToken.
            if (Origin is { } origin)
               return origin.Copy(
                  point: point,
                  file: file.GetValue(),
                  trackerTokenSource: CopyTrackerToken);
            try
            {
               // Without an origin, a fresh node is emitted that carries the builder's comments.
               return TdsEmit.Instance.ImportFile(
                  file: file.GetValue(),
                  point: point,
                  comments: Comments
                  );
            }
            catch (ArgumentNullException e)
            {
               // An ArgumentNullException, for example when no file was ever set, is rethrown as a
               // missing-member error.
               throw GetMissingMemberException(e);
            }
         }
      }
      #endregion

      #region Serializer
      [ExcludeFromCodeCoverage]
      [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<TdsImportFile>
      {
         public override long Key => uniqueKey;

         /// <summary>
         /// The write order Point, Import, File must match the read order in CreateObject, because
         /// reads are positional.
         /// </summary>
         protected override void WriteChildren(TdsImportFile node, SerializerContext ctx)
         {
            node.Point.Serialize(ctx);
            ctx.Write(node.Import);
            ctx.Write(node.File);
         }
         /// <summary>
         /// C# evaluates arguments left to right, so the three reads happen in the written order.
         /// The trailing 0 selects the constructor that takes no location info.
         /// </summary>
         protected override TdsImportFile CreateObject(SerializerContext ctx) => new TdsImportFile(
            point: Option<TdsOperator>.Read(ctx),
            import: (TdsKeyword)ctx.Read(),
            file: (TdsFileOrDdName)ctx.Read(),
            0
         );
      }
      #endregion

      #region NodeFactory
      [ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<TdsImportFile, Builder>
      {
         protected override TdsImportFile CreateErrorNode(ref LocationInfo location) => new TdsImportFile(ref location);
         protected override TdsImportFile CreateErrorNode(Sequence<PlainAtom> text) => new TdsImportFile(text);

         public override Builder CreateBuilder(TdsImportFile node) => new Builder(node);
      }
      #endregion
      #region Static Parts
      /// <summary>
      /// Returns true, or throws an exception that names the first null member, checking import
      /// before file; when both are null, the reported name is the base node name.
      /// </summary>
      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(TdsKeyword import, TdsFileOrDdName file)
      {
         string? name = import is null ? TdsImport.NodeName
            : file is null ? nameof(File)
            : null;
         return name is not null ? throw new ArgumentNullException(name, $"{nameof(TdsImportFile)} must not contain null members.") : true;
      }
      #endregion
      #endregion
      #endregion

      /// <summary>
      /// Chains to the filler constructor, which leaves the location unset.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal TdsImportFile(Option<TdsOperator> point, TdsKeyword import, TdsFileOrDdName file) : this(point, import, file, 0) { }

      [ExcludeFromCodeCoverage]
      internal TdsImportFile(Option<TdsOperator> point, TdsKeyword import, TdsFileOrDdName file, ref LocationInfo locationInfo) : this(ref locationInfo, point, import, file) { }

      /// <summary>
      /// The unused int parameter only keeps this signature apart from the three-argument internal
      /// constructor, which would otherwise be identical.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected TdsImportFile(Option<TdsOperator> point, TdsKeyword import, TdsFileOrDdName file, int __filler) :
         base(point, import, 0)
      {
         File = file;
      }

      /// <summary>
      /// Same as the filler constructor, but it records source location info through the base
      /// class.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected TdsImportFile(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword import, TdsFileOrDdName file) :
         base(ref locationInfo, point, import)
      {
         File = file;
      }

      [ExcludeFromCodeCoverage]
      protected TdsImportFile(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
      {
         
      }

      [ExcludeFromCodeCoverage]
      protected internal TdsImportFile(Sequence<PlainAtom> text) : 
         base(text)
      {
         
      }

      /// <summary>
      /// Builds an error node by passing true for isError, and File is left unassigned.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected internal TdsImportFile(ref LocationInfo locationInfo) : 
         base(ref locationInfo, true)
      {
      }

      [ExcludeFromCodeCoverage]
      protected TdsImportFile(PlainAtom node) : 
         base(node)
      {
         
      }

      [ExcludeFromCodeCoverage]
      protected override int AstType => TdsConstants.ImportFile;

      /// <summary>
      /// Indices follow source order and must agree with SlotCount and the serializer order; any
      /// index outside 0 to 2 throws.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot) =>
         index switch
         {
            0 => Point.Fill(ref slot),
            1 => slot.Fill(Import),
            2 => slot.Fill(File),
            _ => throw new ArgumentException("Index out of bounds")
         };

      [ExcludeFromCodeCoverage]
      protected override int SlotCount => 3;

      /// <summary>
      /// The factory is created on first access and then reused.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public static Factory<TdsImportFile, Builder> Factory => factory ??= new NodeFactory();

      /// <summary>
      /// Both base copy hooks forward only the point flag, so the file is kept from this node.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override TdsImport CopyImport(bool? point, ICopyTrackerTokenSource? trackerTokenSource) => Copy(point: point, trackerTokenSource: trackerTokenSource);
      [ExcludeFromCodeCoverage]
      protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource? trackerTokenSource) => Copy(point: point, trackerTokenSource: trackerTokenSource);

      /// <summary>
      /// A null argument keeps this node's current value. For point, true gives Operator.Point,
      /// false gives an empty option, and null keeps Point; for example, Copy(point: false) drops
      /// POINT and keeps File.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public TdsImportFile Copy(
         bool? point = default,
         TdsFileOrDdName? file = default,
         ICopyTrackerTokenSource? trackerTokenSource = default
      )
      {
         var node = TdsEmit.Instance.CreateImportFile(
            point: point is { } ? point.Value ? (Option<TdsOperator>)Operator.Point : Option.Empty : Point,
            import: Import,
            file: file ?? File
         );
         // Records the link between this node and its copy through the given token source.
         TrackCopy(node, trackerTokenSource);
         return node;
      }
      /// <summary>
      /// Rebuilds the node from each child after the context applies its replacements; unlike Copy,
      /// no copy tracking is done here.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx) => TdsEmit.Instance.CreateImportFile(
         point: ctx.Apply(Point),
         import: ctx.Apply(Import),
         file: ctx.Apply(File)
      );
   }
}
