/*
 * Defines the immutable AST node for an alter-column clause, which also serves as an alter-view
 * option and holds four required children in a fixed order. Internal constructors check that no
 * child is null and then delegate to protected ones that only assign fields. GetSlot, the
 * serializer and Replace all visit the children in that same order. Copy and Replace rebuild nodes
 * through SfEmit, while the nested Builder collects mutable values and, in BuildImpl, either
 * copies its origin node or creates a new one through SfEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.SnowFlake.Sql.Ast
{
  #region Partial class definition

  /// <summary>
  /// Represents the following Backus-Naur Form (BNF) rule:
  /// <blockquote><pre>
  /// Alter Column 
  /// Compound class. This means it contains many members, most of whom are atoms or enums
  /// which by themselves represent a terminal. But it can also contain another Compound.
  /// </pre></blockquote>
  /// Instances of this class are created using the <see cref="SfEmit"/> interface.
  /// </summary>
  public partial class SfAlterColumn : SfCompound, ISqlAlterViewOption
  {
    #region Node properties

    /// <summary>
    /// Fields are public and readonly, so changing a child means producing a new node through Copy,
    /// Replace or the Builder.
    /// </summary>
    public readonly SqlAlterModifyKeyword AlterModify;
    public readonly SqlKeyword Column;
    public readonly ISqlName ColumnName;
    public readonly ISfAlterColumnOption AlterColumnOption;
    #endregion Node properties

    public const string NodeName = "AlterColumn";

    #region Factory

    /// <summary>
    /// Created on the first access to Factory and cached after that.
    /// </summary>
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<SfAlterColumn, SfAlterColumn.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfAlterColumn, SfAlterColumn.Builder>
    {
      /// <summary>
      /// Error nodes carry only a location or raw text and leave all four children null.
      /// </summary>
      protected override SfAlterColumn CreateErrorNode(ref LocationInfo location)
      { return new SfAlterColumn(ref location); }
      protected override SfAlterColumn CreateErrorNode(Sequence<PlainAtom> text)
      { return new SfAlterColumn(text); }
      public override Builder CreateBuilder(SfAlterColumn node)
      { return new Builder(node); }
    }
    #endregion Factory

    #region Constructors

    /// <summary>
    /// MemberValidation throws before any field is set; the conditional always yields alterModify
    /// because the validation never returns false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfAlterColumn(SqlAlterModifyKeyword alterModify,
      SqlKeyword column,
      ISqlName columnName,
      ISfAlterColumnOption alterColumnOption)
    : this(MemberValidation(alterModify, column, columnName, alterColumnOption) ? alterModify : null, column, columnName, alterColumnOption, 0)
    {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlAlterModifyKeyword alterModify,
      SqlKeyword column,
      ISqlName columnName,
      ISfAlterColumnOption alterColumnOption
        )
    {
      // The checks run in member order and only the first null is reported; for example, with
      // column and columnName both null, the exception names Column.
      var p = alterModify == null ? "AlterModify"
        : column == null ? "Column"
        : columnName == null ? "ColumnName"
        : alterColumnOption == null ? "AlterColumnOption"
        : null;
      if (p != null)
        throw new ArgumentNullException(p, "SfAlterColumn must not contain null members.");
      // Returning true lets the check sit inside a constructor-initializer expression.
      return true;
    }

    /// <summary>
    /// Assigns the fields without validation; __filler only distinguishes this signature, which the
    /// serializer uses to rebuild nodes exactly as stored.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfAlterColumn(SqlAlterModifyKeyword alterModify,
      SqlKeyword column,
      ISqlName columnName,
      ISfAlterColumnOption alterColumnOption,
      int __filler
    )
    : base(0)
    {
      this.AlterModify = alterModify;
      this.Column = column;
      this.ColumnName = columnName;
      this.AlterColumnOption = alterColumnOption;
    }

    [ExcludeFromCodeCoverage]
    internal SfAlterColumn(SqlAlterModifyKeyword alterModify,
	  SqlKeyword column,
	  ISqlName columnName,
	  ISfAlterColumnOption alterColumnOption,
      ref LocationInfo locationInfo
    )
    : this(ref locationInfo,
      MemberValidation(alterModify, column, columnName, alterColumnOption) ? alterModify : null, column, columnName, alterColumnOption)
    {}

    /// <summary>
    /// Performs the same unvalidated assignment as the __filler overload, but records the given
    /// source location and passes isError as false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfAlterColumn(ref LocationInfo locationInfo,
      SqlAlterModifyKeyword alterModify,
	  SqlKeyword column,
	  ISqlName columnName,
	  ISfAlterColumnOption alterColumnOption
    )
    : base(ref locationInfo, false)
    {
      this.AlterModify = alterModify;
      this.Column = column;
      this.ColumnName = columnName;
      this.AlterColumnOption = alterColumnOption;
    }

    [ExcludeFromCodeCoverage]
    protected SfAlterColumn(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SfAlterColumn(Sequence<PlainAtom> text)
    : base(text)
    {
    }

    /// <summary>
    /// NodeFactory uses this for error nodes: it passes isError as true and sets no children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfAlterColumn(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfAlterColumn(PlainAtom node)
    : base(node)
    { }
    #endregion Constructors

    #region Overrides (Node<INode>)

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SfConstants.AlterColumn; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Indices must stay in step with SlotCount (4) and with the serializer order; any index
      // outside 0..3 throws.
      switch(index) {
        case 0: return slot.Fill(this.AlterModify);
        case 1: return slot.Fill(this.Column);
        case 2: return slot.Fill(this.ColumnName);
        case 3: return slot.Fill(this.AlterColumnOption);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 4; } }
    #endregion Overrides (Node<INode>)

    #region Copying

    [ExcludeFromCodeCoverage]
    public SfAlterColumn Copy(SqlAlterModifyKeyword alterModify = null,
      ISqlName columnName = null,
      ISfAlterColumnOption alterColumnOption = null,
      ICopyTrackerTokenSource trackerTokenSource = null 
    )
    {
      // Column is always taken from this node because Copy has no parameter for it; a null
      // argument keeps the current child, so Copy cannot clear a member.
      var node = SfEmit.Instance.CreateAlterColumn(
        alterModify: alterModify ?? this.AlterModify,
        column: this.Column,
        columnName: columnName ?? this.ColumnName,
        alterColumnOption: alterColumnOption ?? this.AlterColumnOption);
      this.TrackCopy(node, trackerTokenSource);
      return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Unlike Copy, every child including Column goes through ctx.Apply, so a replacer can change
      // all four.
      return SfEmit.Instance.CreateAlterColumn(
        alterModify: ctx.Apply(this.AlterModify),
        column: ctx.Apply(this.Column),
        columnName: ctx.Apply(this.ColumnName),
        alterColumnOption: ctx.Apply(this.AlterColumnOption));
    }
    #endregion Copying

    #region Serialization

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : SfCompound.CompoundSerializer<SfAlterColumn>
    {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Writes the children in slot order; CreateObject must read them back in exactly this order,
      /// or the casts fail or the members get mixed up.
      /// </summary>
      protected override void WriteChildren(SfAlterColumn node, SerializerContext ctx)
      {
        ctx.Write(node.AlterModify);
        ctx.Write(node.Column);
        ctx.Write(node.ColumnName);
        ctx.Write(node.AlterColumnOption);
      }
	    
      protected override SfAlterColumn CreateObject(SerializerContext ctx)
      {
        // Uses the __filler constructor, so a deserialized node skips the null validation.
        return new SfAlterColumn(alterModify: (SqlAlterModifyKeyword)ctx.Read(),
          column: (SqlKeyword)ctx.Read(),
          columnName: (ISqlName)ctx.Read(),
          alterColumnOption: (ISfAlterColumnOption)ctx.Read(), __filler: 0);
      }
    }
    private const long uniqueKey = 639276724022630739L;
    #endregion Serialization
  }
  #endregion Partial class definition

  #region Node Builder
  public partial class SfAlterColumn
  {
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfAlterColumn>
    {
      /// <summary>
      /// Copies the origin's members so that unchanged values carry over to the built node; Column
      /// is not held by the builder at all.
      /// </summary>
      public Builder(SfAlterColumn origin = null) : base(origin)
      {
        if (origin != null) {
          this.alterModify = origin.AlterModify;
          this.columnName.Value = origin.ColumnName;
          this.alterColumnOption.Value = origin.AlterColumnOption;
        }
      }

      public override int TypeId { get { return SfConstants.AlterColumn; } }

      private SqlAlterModifyKeyword alterModify;
      public SqlAlterModifyKeyword AlterModify
      {
        get { return this.alterModify; }
        set
        {
          // Null is refused only for new nodes; with an origin, null means keep the origin's
          // value, because Copy falls back to it.
          if (this.Origin == null && value == null)
            throw new ArgumentNullException("value", "AlterModify value can't be null.");
          this.alterModify = value;
          this.SetModified();
        }
      }

      /// <summary>
      /// The Member wrappers let these children be set either as finished nodes or as nested
      /// builders, unlike alterModify, which is a plain field.
      /// </summary>
      private Member<ISqlName> columnName;
      public ISqlName ColumnName
      {
        get { return this.columnName.Value; }
        // Null is always rejected here, even when there is an origin, unlike AlterModify.
        set { this.columnName.SetValue(value ?? throw new ArgumentNullException("value", "ColumnName value can't be null."), this); }
      }

      /// <summary>
      /// Delegates to the base GetBuilder with a ref to the columnName member, so the nested
      /// builder is held in that member.
      /// </summary>
      public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
      { return this.GetBuilder<ISqlName, TNode, TBuilder>(factory, ref this.columnName); }
      public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlName
      { this.columnName.SetBuilder(builder, this); }
      /// <summary>
      /// The proxy reaches the field through a ref-returning lambda, so writes through the proxy
      /// land in this builder's own field.
      /// </summary>
      public MemberProxy<ISqlName> GetColumnNameSlot()
      { return CreateMemberProxy(this, x => ref x.columnName); }

      private Member<ISfAlterColumnOption> alterColumnOption;
      public ISfAlterColumnOption AlterColumnOption
      {
        get { return this.alterColumnOption.Value; }
        set { this.alterColumnOption.SetValue(value ?? throw new ArgumentNullException("value", "AlterColumnOption value can't be null."), this); }
      }

      public TBuilder GetAlterColumnOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISfAlterColumnOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
      { return this.GetBuilder<ISfAlterColumnOption, TNode, TBuilder>(factory, ref this.alterColumnOption); }
      public void SetAlterColumnOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISfAlterColumnOption
      { this.alterColumnOption.SetBuilder(builder, this); }
      public MemberProxy<ISfAlterColumnOption> GetAlterColumnOptionSlot()
      { return CreateMemberProxy(this, x => ref x.alterColumnOption); }

      /// <summary>
      /// With an origin, the values go to Copy, where nulls fall back to the origin's children and
      /// the tracker token is passed along; otherwise SfEmit builds a new node and receives the
      /// builder's comments.
      /// </summary>
      protected override SfAlterColumn BuildImpl()
      {
        // Builder was built from existing node
        if (this.Origin != null)
          return this.Origin.Copy(alterModify: this.alterModify,
            columnName: this.columnName.GetValue(),
            alterColumnOption: this.alterColumnOption.GetValue(), trackerTokenSource: this.CopyTrackerToken);
        // Creating new node
        try {
            return SfEmit.Instance.
            AlterColumn(alterModify: this.alterModify,
			  columnName: this.columnName.GetValue(),
              alterColumnOption: this.alterColumnOption.GetValue(), comments: this.Comments);
        } catch (ArgumentNullException ex) {
          // A null member comes out of SfEmit as an ArgumentNullException and is turned into the
          // builder's missing-member exception.
          throw this.GetMissingMemberException(ex);
        }
      }
	  }
	  #endregion Node Builder
  }
}
