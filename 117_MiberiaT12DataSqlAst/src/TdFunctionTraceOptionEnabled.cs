/*
 * Defines an immutable syntax tree node for an enabled function trace option. It holds five
 * required children (Using, MaskString, For, Table, TableName) and an optional Trace keyword. The
 * internal constructors check the required children for null before storing them, while the
 * serializer and the error-node paths use protected constructors that skip that check. GetSlot,
 * Replace and the serializer all visit the children in the same source order. Copy and the nested
 * Builder let callers change only the mask string, the Trace flag and the table name; the keywords
 * come from the existing node or from TdEmit.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdFunctionTraceOptionEnabled : TdFunctionTraceOption {
    public readonly Miberia.AnsiSql.AST.SqlKeyword Using;
    public readonly Miberia.AnsiSql.AST.SqlLiteralExpr MaskString;
    public readonly Miberia.AnsiSql.AST.SqlKeyword For;
    /// <summary>
    /// The only optional child: MemberValidation does not check it, and it may be an empty Option.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<TdKeyword> Trace;
    public readonly Miberia.AnsiSql.AST.SqlKeyword Table;
    public readonly Miberia.AnsiSql.AST.SqlName TableName;

    /// <summary>
    /// The validating entry point. MemberValidation runs while the constructor arguments are
    /// evaluated, so a null required child throws before any base constructor runs.
    /// MemberValidation either returns true or throws, so the null branch of the conditional is
    /// never taken, and the trailing 0 selects the storing overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdFunctionTraceOptionEnabled(Miberia.AnsiSql.AST.SqlKeyword @using, Miberia.AnsiSql.AST.SqlLiteralExpr maskString, Miberia.AnsiSql.AST.SqlKeyword @for, Zenletia.Common.AST.Option<TdKeyword> trace, Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlName tableName)
      : this(MemberValidation(@using, maskString, @for, table, tableName) ? @using : null, maskString, @for, trace, table, tableName,
          0) { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @using, Miberia.AnsiSql.AST.SqlLiteralExpr maskString, Miberia.AnsiSql.AST.SqlKeyword @for, Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlName tableName) {
      // Reports only the first null child, checked in the order Using, MaskString, For, Table,
      // TableName. For example, if both maskString and table are null, the exception names
      // MaskString.
      var errorParam = @using == null
          ? nameof(Using)
          : maskString == null
              ? nameof(MaskString)
              : @for == null ? nameof(For) : table == null ? nameof(Table) : tableName == null ? nameof(TableName) : null;
      if (errorParam != null)
      {
        throw new System.ArgumentNullException(errorParam, $"{nameof(TdFunctionTraceOptionEnabled)} must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Stores the children without any null check. The int parameter is never read; it only
    /// separates this overload from the validating one that takes the same child types. The
    /// serializer's CreateObject calls this overload directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdFunctionTraceOptionEnabled(Miberia.AnsiSql.AST.SqlKeyword @using, Miberia.AnsiSql.AST.SqlLiteralExpr maskString, Miberia.AnsiSql.AST.SqlKeyword @for, Zenletia.Common.AST.Option<TdKeyword> trace, Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlName tableName, int __filler)
        : base(0) {
      this.Using = @using;
      this.MaskString = maskString;
      this.For = @for;
      this.Trace = trace;
      this.Table = table;
      this.TableName = tableName;
    }

    /// <summary>
    /// Runs the same validation as the first constructor, but hands the ref LocationInfo to the
    /// base and passes false as its isError argument.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdFunctionTraceOptionEnabled(Miberia.AnsiSql.AST.SqlKeyword @using, Miberia.AnsiSql.AST.SqlLiteralExpr maskString, Miberia.AnsiSql.AST.SqlKeyword @for, Zenletia.Common.AST.Option<TdKeyword> trace, Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlName tableName, ref Zenletia.Common.AST.LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(@using, maskString, @for, table, tableName) ? @using : null, maskString, @for, trace, table, tableName) { }
    [ExcludeFromCodeCoverage]
    protected TdFunctionTraceOptionEnabled(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @using, Miberia.AnsiSql.AST.SqlLiteralExpr maskString, Miberia.AnsiSql.AST.SqlKeyword @for, Zenletia.Common.AST.Option<TdKeyword> trace, Miberia.AnsiSql.AST.SqlKeyword table, Miberia.AnsiSql.AST.SqlName tableName)
      : base(ref locationInfo, false) {
      this.Using = @using;
      this.MaskString = maskString;
      this.For = @for;
      this.Trace = trace;
      this.Table = table;
      this.TableName = tableName;
    }
    /// <summary>
    /// None of the remaining constructors set a child field, so every child stays null. The
    /// location-only overload passes true as isError, and NodeFactory uses it and the text overload
    /// to build error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdFunctionTraceOptionEnabled(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal TdFunctionTraceOptionEnabled(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal TdFunctionTraceOptionEnabled(ref Zenletia.Common.AST.LocationInfo locationInfo)
      : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected TdFunctionTraceOptionEnabled(Zenletia.Common.AST.PlainAtom node)
      : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return TdConstants.FunctionTraceOptionEnabled;
      }
    }

    /// <summary>
    /// Exposes the children by position 0 through 5, matching SlotCount. Index 3 lets the Option
    /// fill the slot whether or not it holds a keyword, and any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch (index) {
        case 0:
          return slot.Fill(Using);
        case 1:
          return slot.Fill(MaskString);
        case 2:
          return slot.Fill(For);
        case 3:
          return Trace.Fill(ref slot);
        case 4:
          return slot.Fill(Table);
        case 5:
          return slot.Fill(TableName);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 6;
      }
    }

    /// <summary>
    /// The NodeFactory is created on first access and then kept in the static factory field; new
    /// hides the base class member of the same name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static new Zenletia.Common.AST.Factory<TdFunctionTraceOptionEnabled, TdFunctionTraceOptionEnabled.Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    public TdFunctionTraceOptionEnabled Copy(SqlLiteralExpr maskString = null, bool? trace = null, SqlName tableName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
      {
      // A null maskString or tableName keeps the current child. For trace, true inserts
      // Keyword.Trace, false yields an empty Option, and null keeps Trace as it is. Using, For and
      // Table are always reused from this node.
      var newNode = TdEmit.Instance.CreateFunctionTraceOptionEnabled(Using, maskString ?? MaskString, For, trace.HasValue ? (trace.Value ? (Zenletia.Common.AST.Option<TdKeyword>)Keyword.Trace : Zenletia.Common.AST.Option.Empty) : Trace, Table, tableName ?? TableName);
      TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    [ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Passes every child, including the optional Trace, through ctx.Apply, then builds a new
      // node through TdEmit from the results.
      return TdEmit.Instance.CreateFunctionTraceOptionEnabled(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Using), ctx.Apply<Miberia.AnsiSql.AST.SqlLiteralExpr>(MaskString), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(For), ctx.Apply<TdKeyword>(Trace), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Table), ctx.Apply<Miberia.AnsiSql.AST.SqlName>(TableName));
    }

    /// <summary>
    /// A mutable builder over the three changeable children; the keywords are not exposed and come
    /// from the origin or from TdEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<TdFunctionTraceOptionEnabled>
    {

      [ExcludeFromCodeCoverage]
      public Builder(TdFunctionTraceOptionEnabled origin = null)
        : base(origin) {
        if (origin != null)
        {
          this.maskString.Value = origin.MaskString;
          // Trace is copied only when the origin has one, so the builder's trace otherwise stays
          // null. Because HasValue is true inside this branch, the field always becomes true here.
          if (origin.Trace.HasValue)
          {
            this.trace = origin.Trace.HasValue;
          }
          this.tableName.Value = origin.TableName;
        }
      }

      [ExcludeFromCodeCoverage]
      public override int TypeId
      {
        get
        {
          return TdConstants.FunctionTraceOptionEnabled;
        }
      }

      private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlLiteralExpr> maskString;

      public Miberia.AnsiSql.AST.SqlLiteralExpr MaskString
      {
        get
        {
          return maskString.Value;
        }
        set
        {
          // Null is rejected, so a mask string stays unset only if it was never assigned.
          maskString.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(MaskString)} value can't be null."), this);
        }
      }
      [ExcludeFromCodeCoverage]
      public TBuilder GetMaskStringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlLiteralExpr, TNode, TBuilder>(factory, ref maskString);
      }
      [ExcludeFromCodeCoverage]
      public void SetMaskStringBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr
      {
        maskString.SetBuilder(builder, this);
      }
      
      [ExcludeFromCodeCoverage]
      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlLiteralExpr> GetMaskStringSlot()
      {
        // The ref-returning lambda hands the proxy the builder's own maskString field, so changes
        // through the proxy land on this builder.
        return BaseBuilder.CreateMemberProxy<TdFunctionTraceOptionEnabled.Builder, Miberia.AnsiSql.AST.SqlLiteralExpr>(this, builder => ref builder.maskString);
      }

      /// <summary>
      /// Three states: true adds the TRACE keyword and false removes it. When building from an
      /// origin, null leaves the origin's Trace unchanged.
      /// </summary>
      private bool? trace;

      public bool? Trace
      {
        get
        {
          return trace;
        }
        set
        {
          trace = value;
          // Called explicitly because trace is a plain field, not a Member whose SetValue receives
          // the builder.
          SetModified();
        }
      }

      private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> tableName;

      public Miberia.AnsiSql.AST.SqlName TableName
      {
        get
        {
          return tableName.Value;
        }
        set
        {
          tableName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(TableName)} value can't be null."), this);
        }
      }
      [ExcludeFromCodeCoverage]
      public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref tableName);
      }
      [ExcludeFromCodeCoverage]
      public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
      {
        tableName.SetBuilder(builder, this);
      }
      
      [ExcludeFromCodeCoverage]
      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetTableNameSlot()
      {
        // Works like GetMaskStringSlot, but on the tableName field.
        return BaseBuilder.CreateMemberProxy<TdFunctionTraceOptionEnabled.Builder, Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.tableName);
      }

      /// <summary>
      /// With an origin, the builder's values go through Copy, which keeps the origin's child for
      /// any argument that is null. Without an origin, TdEmit builds the node from the mask string,
      /// table name, trace flag and Comments.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override TdFunctionTraceOptionEnabled BuildImpl()
      {
        if (this.Origin != null)
        {
          return Origin.Copy(maskString.GetValue(),trace,tableName.GetValue(), CopyTrackerToken);
        }
        try
        {
          return TdEmit.Instance.FunctionTraceOptionEnabled(maskString.GetValue(), tableName.GetValue(), trace, Comments);
        }
        catch (System.ArgumentNullException e)
        {
          // A missing required member surfaces from TdEmit as ArgumentNullException and is
          // rethrown as the base builder's missing-member exception.
          throw GetMissingMemberException(e);
        }
      }
  }

    public const string NodeName = "FunctionTraceOptionEnabled";
    private static NodeFactory factory = null;
    /// <summary>
    /// Returned by Serializer.Key to tag this node type.
    /// </summary>
    private const long uniqueKey = 639276723623869846L;
    /// <summary>
    /// Supplies error nodes and builders to the base Factory. CreateBuilder seeds the builder from
    /// the given node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<TdFunctionTraceOptionEnabled, TdFunctionTraceOptionEnabled.Builder>
    {
      [ExcludeFromCodeCoverage]
      protected override TdFunctionTraceOptionEnabled CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
        return new TdFunctionTraceOptionEnabled(ref location);
      }
      [ExcludeFromCodeCoverage]
      protected override TdFunctionTraceOptionEnabled CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
        return new TdFunctionTraceOptionEnabled(text);
      }

      [ExcludeFromCodeCoverage]
      public override TdFunctionTraceOptionEnabled.Builder CreateBuilder(TdFunctionTraceOptionEnabled node) {
        return new TdFunctionTraceOptionEnabled.Builder(node);
      }
    }
    
    /// <summary>
    /// The Export attribute lets MEF composition find this serializer as an ISerializerDelegate.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdFunctionTraceOptionEnabled>
    {
      [ExcludeFromCodeCoverage]
      public override long Key
      {
        get { return uniqueKey; }
      }

      [ExcludeFromCodeCoverage]
      protected override void WriteChildren(TdFunctionTraceOptionEnabled node, SerializerContext ctx)
      {
        // The write order must match the read order in CreateObject. Trace serializes itself
        // through the Option so that an empty value round-trips.
        ctx.Write(node.Using);
        ctx.Write(node.MaskString);
        ctx.Write(node.For);
        node.Trace.Serialize(ctx);
        ctx.Write(node.Table);
        ctx.Write(node.TableName);
      }

      [ExcludeFromCodeCoverage]
      protected override TdFunctionTraceOptionEnabled CreateObject(SerializerContext ctx)
      {
        // Uses the int-parameter constructor, so the deserialized children are stored without
        // MemberValidation.
        return new TdFunctionTraceOptionEnabled((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlLiteralExpr)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<TdKeyword>.Read(ctx), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
      }
    }
  }
}
