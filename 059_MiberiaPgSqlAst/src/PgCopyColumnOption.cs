/*
 * Defines the syntax-tree node for a COPY target or source given as a name plus an optional column
 * list, together with its node factory, serializer and mutable builder. Public constructors
 * validate that Name is non-null before chaining to protected constructors that only assign
 * fields, while the serializer uses the unvalidated filler overload directly. Copy and Replace
 * rebuild the node through PgEmit, and the builder either copies an origin node, keeping its copy
 * tracker token, or emits a fresh node. Child order is fixed as Name then ColumnNameList in the
 * slots, the serializer and the builder alike.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
  public class PgCopyColumnOption : PgCompound, IPgCopyTargetOrSource
  {

    #region Members                                   

    /// <summary>
    /// Required child; every validating constructor and the builder's setter reject null here.
    /// </summary>
    public readonly SqlName Name;
    
    /// <summary>
    /// Optional child; the builder copies it only when HasValue is true.
    /// </summary>
    public readonly Option<SqlColumnNameList> ColumnNameList;
                                                      
    #endregion
    #region NodeConstants                           

    public new const string NodeName = "CopyColumnOption";

    /// <summary>
    /// Value this type's serializer reports as its Key.
    /// </summary>
    private const long uniqueKey = 639276723731643146L;

    #endregion
    #region Constructors                     

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgCopyColumnOption(SqlName name, Option<SqlColumnNameList> columnNameList) : this(MemberValidation(name) ? name : default, columnNameList, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName name)
    {
      string memberName = name is null ? "Name" : null;
      if (memberName is not null)
        throw new ArgumentNullException(memberName, "PgCopyColumnOption must not contain null members.");
      return true;    
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgCopyColumnOption(SqlName name, Option<SqlColumnNameList> columnNameList, int __filler) : base(0)
    {
      this.Name = name;
      this.ColumnNameList = columnNameList;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgCopyColumnOption(SqlName name, Option<SqlColumnNameList> columnNameList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? name : default, columnNameList) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgCopyColumnOption(ref LocationInfo locationInfo, SqlName name, Option<SqlColumnNameList> columnNameList) : base(ref locationInfo, false)
    {
      this.Name = name;
      this.ColumnNameList = columnNameList;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgCopyColumnOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PgCopyColumnOption(Sequence<PlainAtom> text) : base(text) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PgCopyColumnOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgCopyColumnOption(PlainAtom node) : base(node) { }
    #endregion
    #region Methods                             

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return PgConstants.CopyColumnOption; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(Name);
        case 1:
          return this.ColumnNameList.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    #endregion // Methods                             
    #region NodeFactory        

    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<PgCopyColumnOption, Builder> Factory => factory ?? (factory = new NodeFactory());

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgCopyColumnOption Copy(SqlName name = null, Option<SqlColumnNameList>? columnNameList = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = PgEmit.Instance.CreateCopyColumnOption(name ?? this.Name, columnNameList.HasValue ? columnNameList.Value : this.ColumnNameList);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child goes through the replacer context before a new node is emitted, so the result
      // reflects any substitutions ctx applies.
      return PgEmit.Instance.CreateCopyColumnOption(ctx.Apply(this.Name), ctx.Apply(this.ColumnNameList));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgCopyColumnOption, Builder>
    {

      protected override PgCopyColumnOption CreateErrorNode(ref LocationInfo location) 
      {
        return new PgCopyColumnOption(ref location);
      }
      protected override PgCopyColumnOption CreateErrorNode(Sequence<PlainAtom> text) 
      {
        return new PgCopyColumnOption(text);
      }

      public override Builder CreateBuilder(PgCopyColumnOption node) 
      {
        return new Builder(node);
      }
    }

    #endregion // NodeFactory        
    #region Builder            

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgCopyColumnOption>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(PgCopyColumnOption node, SerializerContext ctx)
      {
        // Write order here must match the read order in CreateObject: Name first, then the
        // optional list.
        ctx.Write(node.Name);
        node.ColumnNameList.Serialize(ctx);
      }

      protected override PgCopyColumnOption CreateObject(SerializerContext ctx)
      {
        // Reads children in the order WriteChildren wrote them and uses the filler constructor, so
        // no null check happens on deserialization.
        return new PgCopyColumnOption(
        (SqlName)ctx.Read(),
        Option<SqlColumnNameList>.Read(ctx),
        0
        );
      }
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgCopyColumnOption>
    {
      /// <summary>
      /// An origin pre-fills the members; the list member stays unset when the origin's Option has
      /// no value.
      /// </summary>
      public Builder(PgCopyColumnOption origin = null) : base(origin) {
        if (origin is not null)
        {
          this.name.Value = origin.Name;
          if (origin.ColumnNameList.HasValue)
            this.columnNameList.Value = origin.ColumnNameList.Value;
        }
      }
      public override int TypeId { get { return PgConstants.CopyColumnOption; } }

      #region Members          

      private Member<SqlName> name;
      private Member<SqlColumnNameList> columnNameList;
      
      public SqlName Name {
        get { return this.name.Value; }
        set {
          // Null is rejected here, unlike ColumnNameList whose setter passes any value through.
          this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
        }
      }
      public TBuilder GetNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlName where TBuilder:BaseBuilder,IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.name);
      }
      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlName{
        this.name.SetBuilder(builder, this);
      }
      public MemberProxy<SqlName> GetNameSlot() {
        // The delegate returns the field by reference, so the proxy operates on this builder's own
        // name member rather than a copy.
        return CreateMemberProxy(this, delegate(Builder builder) { return ref builder.name; });
      }

      public SqlColumnNameList ColumnNameList {
        get { return this.columnNameList.Value; }
        set {
          this.columnNameList.SetValue(value, this);
        }
      }
      public TBuilder GetColumnNameListBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlColumnNameList where TBuilder:BaseBuilder,IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.columnNameList);
      }
      /// <summary>
      /// Shortcut that uses the standard SqlColumnNameList factory for the nested builder.
      /// </summary>
      public SqlColumnNameList.Builder GetColumnNameListBuilder() {
        return this.GetColumnNameListBuilder(SqlColumnNameList.Factory);
      }
      public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlColumnNameList{
        this.columnNameList.SetBuilder(builder, this);
      }
      public MemberProxy<SqlColumnNameList> GetColumnNameListSlot() {
        return CreateMemberProxy(this, delegate(Builder builder) { return ref builder.columnNameList; });
      }
      #endregion // Members          
      #region Methods            

      /// <summary>
      /// A nested list builder, when present, takes precedence over a directly set list value in
      /// both branches.
      /// </summary>
      protected override PgCopyColumnOption BuildImpl()
      {
        if (this.Origin is not null)
        {
          // With an origin the result comes from Copy, so it keeps the origin's relationship
          // through the copy tracker token.
          return this.Origin.Copy(
              this.name.GetValue(),
              Option.New(this.columnNameList.Builder?.Build() ?? this.columnNameList.Value),
             this.CopyTrackerToken);
        }
        try
        {
          return PgEmit.Instance.CopyColumnOption(
              this.name.GetValue(),
              this.columnNameList.Builder?.Build() ?? this.columnNameList.Value
          );
        }
        catch (ArgumentNullException ex)
        {
          // Any ArgumentNullException from node creation is rethrown as the builder's
          // missing-member exception.
          throw this.GetMissingMemberException(ex);
        }
      }
      
      #endregion
    }
    #endregion
  }
}
