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
   /// Represents an <see cref="ITdsScriptStatement"/> that extracts data from a data-formatted file.
   /// </summary>
   public class TdsImportData : TdsImport, ITdsScriptTopLevelStatement, ITdsScriptIo
   {
      #region Members

      /// <summary>
      /// The DATA keyword that is part of the Import statement form.
      /// </summary>
      public readonly TdsKeyword Data;

      /// <summary>
      /// Option for the <see cref="TdsImport.DEFERCOLS"/> clause.
      /// </summary>
      public readonly Option<TdsDeferCols> DeferCols;

      /// <summary>
      /// Option for the <see cref="TdsImport.DEFERLIMIT"/> clause.
      /// </summary>
      public readonly Option<TdsDeferLimit> DeferLimit;

      /// <summary>
      /// The data file to import from.
      /// </summary>
      public readonly TdsFileOrDdName File;

      /// <summary>
      /// Node name of this statement form; it hides the base class's NodeName, so callers that
      /// reach it through TdsImport get the base value.
      /// </summary>
      public new const string NodeName = "ImportData";

      private static NodeFactory? factory;

      /// <summary>
      /// Identifies this node type in serialized streams and must stay unique among serializer
      /// delegates; changing it makes previously serialized ImportData nodes unreadable.
      /// </summary>
      private const long uniqueKey = 639276723738607587L;
      #endregion

      #region Node Specification
      public override TdsFileOrDdName GetFile() => File;

      /// <inheritdoc />
      public bool IsWrite => false;

      /// <inheritdoc />
      public ScriptIoFormatKind Format => ScriptIoFormatKind.Binary;

      /// <inheritdoc />
      public string FormatNative => "data";

      /// <inheritdoc />
      public TdsFileOrDdName? GetIoFile() => GetFile();

      /// <inheritdoc />
      public void Accept(IScriptIoVisitor visitor) => visitor.Record(this);

      /// <inheritdoc />
      public void Leave(IScriptIoVisitor visitor) { }

      /// <inheritdoc />
      public System.Collections.Generic.IEnumerable<ShellVariableSite> ExtractBindings()
      {
         // Only literal parts whose text starts with '$' count as shell variable references; parts
         // with null text are skipped, and each match is reported in argument position, duplicates
         // included.
         foreach (TdsLiteral p in File.Filename.Parts)
            if (p.Text is { } t && t.StartsWith('$'))
               yield return new ShellVariableSite(t, ShellVariableSitePosition.Argument);
      }
      #endregion
      #region static Members
      #region Embedded Classes

      #region Builder
      /// <summary>
      /// A Builder for the <see cref="TdsImportData"/> class.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public class Builder : CompoundBuilder<TdsImportData>
      {
         #region Locals
         private bool? point = null;
         private BaseBuilder.Member<TdsDeferCols> deferCols;
         private BaseBuilder.Member<TdsDeferLimit> deferLimit;
         private BaseBuilder.Member<TdsFileOrDdName> file;
         #endregion
         /// <summary>
         /// Constructs an instance of the <see cref="Builder"/> class.
         /// </summary>
         /// <param name="origin">Original node to be used to initializing the builder.</param>
         public Builder(TdsImportData? origin = null) : base(origin)
         {
            if (origin is not null)
            {
               // Only a present POINT operator sets the flag, and it is stored as true; an absent
               // one leaves the flag null, so Copy keeps the origin's Point instead of clearing
               // it.
               if (origin.Point is { HasValue: true })
                  point = origin.Point.HasValue;
               if (origin.DeferCols is { HasValue: true })
                  deferCols.Value = origin.DeferCols.Value;
               if (origin.DeferLimit is { HasValue: true })
                  deferLimit.Value = origin.DeferLimit.Value;
               // File is required, so it is always copied from the origin, while the optional
               // DEFERCOLS and DEFERLIMIT clauses are copied only when present.
               file.Value = origin.File;
            }
         }
         /// <inheritdoc/>
         public override int TypeId => TdsConstants.ImportData;

         /// <summary>
         /// Represents the POINT keyword before the IMPORT statement.
         /// </summary>
         public bool? Point
         {
            get => point;
            // Marks the builder as modified so the change reaches BuildImpl.
            set { point = value; SetModified(); }
         }
         /// <summary>
         /// <see cref="TdsImport.DEFERCOLS"/> clause.
         /// </summary>
         public TdsDeferCols? DeferCols
         {
            get => deferCols.Value;
            set => deferCols.SetValue(value, this);
         }
         /// <summary>
         /// Gets the builder corresponding to the DeferCols member. 
         /// </summary>
         /// <typeparam name="TNode">The type of node assocatied with <paramref name="factory"/></typeparam>
         /// <typeparam name="TBuilder">The type of associated builder.</typeparam>
         /// <param name="factory">The factory to use to create the builder instance.</param>
         /// <returns>The builder instance for the corresponding member.</returns>
         public TBuilder GetDeferColsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsDeferCols where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref deferCols);
         /// <summary>
         /// Sets a builder to the DeferCols member.
         /// </summary>
         /// <typeparam name="TNode">The type of node associated with the <paramref name="builder"/></typeparam>
         /// <param name="builder">The builder to set to the corresponding member. Can't be <c>null</c></param>
         public void SetDeferColsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsDeferCols => deferCols.SetBuilder(builder, this);
         /// <summary>
         /// Gets a proxy for the DeferCols member.
         /// </summary>
         public MemberProxy<TdsDeferCols> GetDeferColsSlot() => CreateMemberProxy(this, static an => ref an.deferCols);

         /// <summary>
         /// <see cref="TdsImport.DEFERLIMIT"/> clause.
         /// </summary>
         public TdsDeferLimit? DeferLimit
         {
            get => deferLimit.Value;
            set => deferLimit.SetValue(value, this);
         }
         /// <summary>
         /// Gets the builder corresponding to the DeferLimit member. 
         /// </summary>
         /// <typeparam name="TNode">The type of node assocatied with <paramref name="factory"/></typeparam>
         /// <typeparam name="TBuilder">The type of associated builder.</typeparam>
         /// <param name="factory">The factory to use to create the builder instance.</param>
         /// <returns>The builder instance for the corresponding member.</returns>
         public TBuilder GetDeferLimitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsDeferLimit where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref deferLimit);
         /// <summary>
         /// Sets a builder to the DeferLimit member.
         /// </summary>
         /// <typeparam name="TNode">The type of node associated with the <paramref name="builder"/></typeparam>
         /// <param name="builder">The builder to set to the corresponding member. Can't be <c>null</c></param>
         public void SetDeferLimitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsDeferLimit => deferLimit.SetBuilder(builder, this);
         /// <summary>
         /// Gets a proxy for the DeferLimit member.
         /// </summary>
         public MemberProxy<TdsDeferLimit> GetDeferLimitSlot() => CreateMemberProxy(this, static an => ref an.deferLimit);

         /// <summary>
         /// The data file to import from.
         /// </summary>
         public TdsFileOrDdName? File
         {
            get => file.Value!;
            // Null is rejected here because File is a required member; the getter can still return
            // null before any value is set.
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
         protected override TdsImportData BuildImpl()
         {
            // With an origin node, building goes through Copy so the untouched members keep their
            // nodes and copy tracking is recorded. A pending member builder takes precedence over
            // a stored value.
            if (Origin is { } origin)
               return origin.Copy(
                  point: point,
                  deferCols: Option.New(deferCols.Builder?.Build() ?? deferCols.Value),
                  deferLimit: Option.New(deferLimit.Builder?.Build() ?? deferLimit.Value),
                  file: file.GetValue(),
                  trackerTokenSource: CopyTrackerToken);
            // Without an origin, a missing required member surfaces as ArgumentNullException and
            // is rethrown as the builder's missing-member error.
            try
            {
               return TdsEmit.Instance.ImportData(
                  file: file.GetValue(),
                  point: point,
                  deferCols: deferCols.Builder?.Build() ?? deferCols.Value,
                  deferLimit: deferLimit.Builder?.Build() ?? deferLimit.Value,
                  comments: Comments
                  );
            }
            catch (ArgumentNullException e)
            {
               throw GetMissingMemberException(e);
            }
         }
      }
      #endregion

      #region Serializer
      [ExcludeFromCodeCoverage]
      [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<TdsImportData>
      {
         public override long Key => uniqueKey;

         protected override void WriteChildren(TdsImportData node, SerializerContext ctx)
         {
            // Write order must match the read order in CreateObject, which is point, IMPORT, DATA,
            // DEFERCOLS, DEFERLIMIT, then file; reordering either side corrupts round-trips.
            node.Point.Serialize(ctx);
            ctx.Write(node.Import);
            ctx.Write(node.Data);
            node.DeferCols.Serialize(ctx);
            node.DeferLimit.Serialize(ctx);
            ctx.Write(node.File);
         }
         /// <summary>
         /// The trailing 0 selects the constructor overload that takes no location information.
         /// </summary>
         protected override TdsImportData CreateObject(SerializerContext ctx) => new TdsImportData(
            point: Option<TdsOperator>.Read(ctx),
            import: (TdsKeyword)ctx.Read(),
            data: (TdsKeyword)ctx.Read(),
            deferCols: Option<TdsDeferCols>.Read(ctx),
            deferLimit: Option<TdsDeferLimit>.Read(ctx),
            file: (TdsFileOrDdName)ctx.Read(),
            0
         );
      }
      #endregion

      #region NodeFactory
      [ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<TdsImportData, Builder>
      {
         protected override TdsImportData CreateErrorNode(ref LocationInfo location) => new TdsImportData(ref location);
         protected override TdsImportData CreateErrorNode(Sequence<PlainAtom> text) => new TdsImportData(text);

         public override Builder CreateBuilder(TdsImportData node) => new Builder(node);
      }
      #endregion
      #region Static Parts
      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(TdsKeyword import, TdsKeyword data, TdsFileOrDdName file)
      {
         // Reports the first null in the order import, data, then file, so a node missing several
         // members names only the first of them.
         string? name = import is null ? TdsImport.NodeName
            : data is null ? nameof(Data)
            : file is null ? nameof(File)
            : null;
         // The method returns true only so that it can sit inside an expression; for a null member
         // it throws.
         return name is not null ? throw new ArgumentNullException(name, $"{nameof(TdsImportData)} must not contain null members.") : true;
      }
      #endregion
      #endregion
      #endregion

      /// <summary>
      /// The __filler argument exists only to tell this overload apart from the others; its value
      /// is not used.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal TdsImportData(Option<TdsOperator> point, TdsKeyword import, TdsKeyword data, Option<TdsDeferCols> deferCols, Option<TdsDeferLimit> deferLimit, TdsFileOrDdName file) : this(point, import, data, deferCols, deferLimit, file, 0) { }

      [ExcludeFromCodeCoverage]
      internal TdsImportData(Option<TdsOperator> point, TdsKeyword import, TdsKeyword data, Option<TdsDeferCols> deferCols, Option<TdsDeferLimit> deferLimit, TdsFileOrDdName file, ref LocationInfo locationInfo) : this(ref locationInfo, point, import, data, deferCols, deferLimit, file) { }

      [ExcludeFromCodeCoverage]
      protected TdsImportData(Option<TdsOperator> point, TdsKeyword import, TdsKeyword data, Option<TdsDeferCols> deferCols, Option<TdsDeferLimit> deferLimit, TdsFileOrDdName file, int __filler) :
         base(point, import, 0)
      {
         Data = data;
         DeferCols = deferCols;
         DeferLimit = deferLimit;
         File = file;
      }

      [ExcludeFromCodeCoverage]
      protected TdsImportData(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword import, TdsKeyword data, Option<TdsDeferCols> deferCols, Option<TdsDeferLimit> deferLimit, TdsFileOrDdName file) :
         base(ref locationInfo, point, import)
      {
         Data = data;
         DeferCols = deferCols;
         DeferLimit = deferLimit;
         File = file;
      }

      /// <summary>
      /// Error-node constructors leave Data, File and the options unassigned, so code that reads
      /// these fields has to allow for error nodes.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected TdsImportData(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
      {
         
      }

      [ExcludeFromCodeCoverage]
      protected internal TdsImportData(Sequence<PlainAtom> text) : 
         base(text)
      {
         
      }

      [ExcludeFromCodeCoverage]
      protected internal TdsImportData(ref LocationInfo locationInfo) : 
         base(ref locationInfo, true)
      {
      }

      [ExcludeFromCodeCoverage]
      protected TdsImportData(PlainAtom node) : 
         base(node)
      {
         
      }

      [ExcludeFromCodeCoverage]
      protected override int AstType => TdsConstants.ImportData;

      /// <summary>
      /// Slot indices follow source order, point, IMPORT, DATA, DEFERCOLS, DEFERLIMIT, then file,
      /// and must stay consistent with SlotCount and the serializer order.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot) =>
         index switch
         {
            0 => Point.Fill(ref slot),
            1 => slot.Fill(Import),
            2 => slot.Fill(Data),
            3 => DeferCols.Fill(ref slot),
            4 => DeferLimit.Fill(ref slot),
            5 => slot.Fill(File),
            _ => throw new ArgumentException("Index out of bounds")
         };

      [ExcludeFromCodeCoverage]
      protected override int SlotCount => 6;

      /// <summary>
      /// The factory is created lazily without locking, so concurrent first calls may each create
      /// an instance; only the last one assigned is kept.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public static Factory<TdsImportData, Builder> Factory => factory ??= new NodeFactory();

      [ExcludeFromCodeCoverage]
      protected override TdsImport CopyImport(bool? point, ICopyTrackerTokenSource? trackerTokenSource) => Copy(point: point, trackerTokenSource: trackerTokenSource);
      [ExcludeFromCodeCoverage]
      protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource? trackerTokenSource) => Copy(point: point, trackerTokenSource: trackerTokenSource);

      [ExcludeFromCodeCoverage]
      public TdsImportData Copy(
         bool? point = default,
         Option<TdsDeferCols>? deferCols = default,
         Option<TdsDeferLimit>? deferLimit = default,
         TdsFileOrDdName? file = default,
         ICopyTrackerTokenSource? trackerTokenSource = default
      )
      {
         // A null point keeps the current POINT operator, true forces it, and false removes it.
         // Null options keep the existing clauses, and Option.Empty clears them.
         var node = TdsEmit.Instance.CreateImportData(
            point: point is { } ? point.Value ? (Option<TdsOperator>)Operator.Point : Option.Empty : Point,
            import: Import,
            data: Data,
            deferCols: deferCols ?? DeferCols,
            deferLimit: deferLimit ?? DeferLimit,
            file: file ?? File
         );
         // Links the copy to this node through the tracker source, when one is given, so that
         // later passes can trace the copy back to this node.
         TrackCopy(node, trackerTokenSource);
         return node;
      }
      [ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx) => TdsEmit.Instance.CreateImportData(
         point: ctx.Apply(Point),
         import: ctx.Apply(Import),
         data: ctx.Apply(Data),
         deferCols: ctx.Apply(DeferCols),
         deferLimit: ctx.Apply(DeferLimit),
         file: ctx.Apply(File)
      );
   }
}
