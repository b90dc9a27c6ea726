/*
 * Models a RENAME TABLE statement as an AST node with five children: the two keywords, the old
 * name, a TdRenameAsTo element and the new name. The public-facing constructors call
 * MemberValidation inside their constructor-initializer arguments, so a null child throws before
 * any base constructor runs. GetSlot, the Serializer and Replace all walk the children in the same
 * 0 to 4 order. Copy and Replace produce new nodes through TdEmit rather than changing this one.
 * The nested Builder tracks only the old name, the as/to element and the new name, and builds
 * either by copying its origin node or by calling TdEmit.RenameTable.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast;

[Category("DDL", true, false)]
[GrammarElement("RENAME TABLE", true, false)]
public class TdRenameTable : SqlDataDefinitionLanguage, IT12DataAst
{
  public readonly SqlKeyword Rename;
  public readonly SqlKeyword Table;
  public readonly SqlName OldName;
  public readonly TdRenameAsTo RenameAsTo;
  public readonly SqlName NewName;

  public const string NodeName = "RenameTable";

  /// <summary>
  /// Assigned once by the static constructor from TdLanguageServices.InitToken; each instance
  /// constructor reads it into a discard.
  /// </summary>
  private static readonly Nil InitToken;

  public ElementKind GetElementKind() => ElementKind.RenameTable;

  #region Constructors

  [ExcludeFromCodeCoverage]
  internal TdRenameTable(SqlKeyword rename, SqlKeyword table, SqlName oldName, TdRenameAsTo renameAsTo, SqlName newName)
    : this(!MemberValidation(rename, table, oldName, renameAsTo, newName) ? null : rename, table, oldName, renameAsTo, newName, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  static bool MemberValidation(SqlKeyword rename, SqlKeyword table, SqlName oldName, TdRenameAsTo renameAsTo, SqlName newName)
  {
    // Members are checked in declaration order and only the first null is reported, so if both
    // oldName and newName are null the exception names "OldName".
    var error =
      rename == null ? "Rename"
      : table == null ? "Table"
      : oldName == null ? "OldName"
      : renameAsTo == null ? "RenameAsTo"
      : newName == null ? "NewName"
      : null;

    if (error is not null)
    {
      throw new ArgumentNullException(error, "TdRenameTable must not contain null members.");
    }
    return true;
  }

  [ExcludeFromCodeCoverage]
  protected TdRenameTable(SqlKeyword rename, SqlKeyword table, SqlName oldName, TdRenameAsTo renameAsTo, SqlName newName, int __filler)
    :base(0)
  {
    _ = InitToken;
    this.Rename = rename;
    this.Table = table;
    this.OldName = oldName;
    this.RenameAsTo = renameAsTo;
    this.NewName = newName;
  }

  // Constructor for parser (locations and context)
  [ExcludeFromCodeCoverage]
  internal TdRenameTable(SqlKeyword rename, SqlKeyword table, SqlName oldName, TdRenameAsTo renameAsTo, SqlName newName, ref LocationInfo locationInfo)
    : this(ref locationInfo, !MemberValidation(rename, table, oldName, renameAsTo, newName) ? null : rename, table, oldName, renameAsTo, newName)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TdRenameTable(ref LocationInfo locationInfo, SqlKeyword rename, SqlKeyword table, SqlName oldName, TdRenameAsTo renameAsTo, SqlName newName)
    :base(ref locationInfo, false)
  {
    _ = InitToken;
    this.Rename = rename;
    this.Table = table;
    this.OldName = oldName;
    this.RenameAsTo = renameAsTo;
    this.NewName = newName;
  }

  // Constructor for error handling.
  [ExcludeFromCodeCoverage]
  protected TdRenameTable(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
    _ = InitToken;
  }

  // Constructor for parser error handling
  [ExcludeFromCodeCoverage]
  protected internal TdRenameTable(Sequence<PlainAtom> text) : base(text)
  {
    _ = InitToken;
  }

    // Constructor for parser error handling
  [ExcludeFromCodeCoverage]
  protected internal TdRenameTable(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
  {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected TdRenameTable(PlainAtom node): base(node)
  {
    _ = InitToken;
  }

  #endregion Constructors

  [ExcludeFromCodeCoverage]
  protected override int AstType { get { return TdConstants.RenameTable; } }

  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    // The indexes follow declaration order and must stay in step with SlotCount (5); any other
    // index, including negatives, throws ArgumentException.
    switch (index)
    {
      case 0:
        return slot.Fill(Rename);
      case 1:
        return slot.Fill(Table);
      case 2:
        return slot.Fill(OldName);
      case 3:
        return slot.Fill(RenameAsTo);
      case 4:
        return slot.Fill(NewName);
    }
    throw new ArgumentException("Index out of bounds");
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount { get { return 5; } }
  #region Factory

  static Factory<TdRenameTable, Builder>? factory;
  [ExcludeFromCodeCoverage]
  public static new Factory<TdRenameTable, Builder> Factory
  {
    get
    {
      // The NodeFactory is created on first access and cached in the static field for later calls.
      return factory is not null ? factory : factory = new NodeFactory();
    }
  }

  /// <summary>
  /// Serializer.Key returns this value to identify this node type in serialized data.
  /// </summary>
  const long uniqueKey = 639276723624247820L;

  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<TdRenameTable, Builder>
  {
    /// <summary>
    /// The factory builds error nodes through the protected internal constructors, which leave
    /// every child null.
    /// </summary>
    protected override TdRenameTable CreateErrorNode(ref LocationInfo location) => new TdRenameTable(ref location);
    protected override TdRenameTable CreateErrorNode(Sequence<PlainAtom> text) => new TdRenameTable(text);
    public override Builder CreateBuilder(TdRenameTable node) => new Builder(node);
  }

  #endregion Factory

  #region IAst

  #region Copy

  [ExcludeFromCodeCoverage]
  public TdRenameTable Copy(
    SqlName? oldName = null,
    TdRenameAsTo? renameAsTo = null,
    SqlName? newName = null,
    Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
  {
    // Rename and Table are always taken from this node; for the other three a null argument keeps
    // the current value, so Copy(newName: n) yields a node that differs only in NewName.
    var result = TdEmit.Instance.CreateRenameTable(
      this.Rename,
      this.Table,
      oldName ?? this.OldName,
      renameAsTo ?? this.RenameAsTo,
      newName ?? this.NewName);
    // Records the link between the original node and its copy, using the optional token source.
    TrackCopy(result, trackerTokenSource);
    return result;
  }

  #endregion Copy

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
  {
    // Unlike Copy, every child passes through the replacer context, keywords included, before a
    // new node is emitted.
    return TdEmit.Instance.CreateRenameTable(
      ctx.Apply(this.Rename),
      ctx.Apply(this.Table),
      ctx.Apply(this.OldName),
      ctx.Apply(this.RenameAsTo),
      ctx.Apply(this.NewName)
    );
  }

  [ExcludeFromCodeCoverage]
  public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

  #endregion IAst

  #region Serialization

  static TdRenameTable()
  {
    // Because the class has an explicit static constructor, this assignment runs before any
    // instance is created.
    InitToken = TdLanguageServices.InitToken;
  }

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<TdRenameTable>
  {
    public override long Key { get { return uniqueKey; } }
    protected override void WriteChildren(TdRenameTable node, SerializerContext ctx)
    {
      // The write order has to match the read order in CreateObject exactly, or children would be
      // cast to the wrong types when read back.
      ctx.Write(node.Rename);
      ctx.Write(node.Table);
      ctx.Write(node.OldName);
      ctx.Write(node.RenameAsTo);
      ctx.Write(node.NewName);
    }
    protected override TdRenameTable CreateObject(SerializerContext ctx)
    {
      // Uses the filler overload, so deserialized children skip the null check.
      return new TdRenameTable(
        (SqlKeyword)ctx.Read(),
        (SqlKeyword)ctx.Read(),
        (SqlName)ctx.Read(),
        (TdRenameAsTo)ctx.Read(),
        (SqlName)ctx.Read(), 0);
    }
  }

  #endregion Serialization

  [ExcludeFromCodeCoverage]
  public class Builder: CompoundBuilder<TdRenameTable>
  {
    #region Constructors

    public Builder(TdRenameTable? origin = null) : base(origin)
    {
      // Only the three editable members are copied; Rename and Table come back from Origin in Copy
      // during BuildImpl.
      if (origin is not null)
      {
        oldName.Value = origin.OldName;
        renameAsTo.Value = origin.RenameAsTo;
        newName.Value = origin.NewName;
      }
    }

    #endregion Constructors

    public override int TypeId { get { return TdConstants.RenameTable; } }
    Member<SqlName> oldName;
    /// <summary>
    /// The setter rejects null at once, so a missing member can also show up later in BuildImpl
    /// rather than here.
    /// </summary>
    public SqlName OldName { get { return oldName.Value; } set { oldName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OldName value can't be null."), this); } }
    public TBuilder GetOldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref oldName); }
    public void SetOldNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName { oldName.SetBuilder(builder, this); }
    /// <summary>
    /// The static lambda returns a reference to the backing field, so the proxy reads and writes
    /// the builder's own Member storage.
    /// </summary>
    public MemberProxy<SqlName> GetOldNameSlot() { return CreateMemberProxy(this, static(Builder builder) => ref builder.oldName); }
    Member<TdRenameAsTo> renameAsTo;
    public TdRenameAsTo RenameAsTo { get { return renameAsTo.Value; } set { renameAsTo.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RenameAsTo value can't be null."), this); } }
    public TBuilder GetRenameAsToBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: TdRenameAsTo where TBuilder: BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref renameAsTo); }
    public void SetRenameAsToBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdRenameAsTo { renameAsTo.SetBuilder(builder, this); }
    public MemberProxy<TdRenameAsTo> GetRenameAsToSlot() { return CreateMemberProxy(this, static(Builder builder) => ref builder.renameAsTo); }
    Member<SqlName> newName;
    public SqlName NewName { get { return newName.Value; } set { newName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NewName value can't be null."), this); } }
    public TBuilder GetNewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref newName); }
    public void SetNewNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName { newName.SetBuilder(builder, this); }
    public MemberProxy<SqlName> GetNewNameSlot() { return CreateMemberProxy(this, static(Builder builder) => ref builder.newName); }

    protected override TdRenameTable BuildImpl()
    {
      // With an origin the result is a Copy of it that keeps its keywords, passing the copy
      // tracker token so the new node stays linked to the origin.
      if (Origin is not null)
      {
        return Origin.Copy(
          oldName.GetValue(),
          renameAsTo.GetValue(),
          newName.GetValue(),
          CopyTrackerToken);
      }
      try
      {
        // Without an origin TdEmit.RenameTable builds the node from the three members plus the
        // builder's Comments.
        return TdEmit.Instance.RenameTable(
          oldName.GetValue(),
          renameAsTo.GetValue(),
          newName.GetValue(),
          Comments);
      }
      catch (ArgumentNullException e)
      {
        // An ArgumentNullException raised while building is turned into the builder's
        // missing-member exception.
        throw GetMissingMemberException(e);
      }
    }
  }
}
