/*
 * Models the INCLUDE clause of CREATE INDEX as an immutable tree node: an Include keyword followed
 * by a column name list, both of which must be non-null. The internal constructors enforce this
 * through MemberValidation before chaining on, while the serializer calls the filler constructor,
 * which skips the check. Copy, Replace, the Serializer and the nested Builder all create new nodes
 * instead of changing an existing one. The Builder edits only the column list, which it holds
 * either as a finished node or as a nested builder that is built when needed.
 */
#pragma warning disable
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
  public class TSqlIncludeColumns : TSqlCompound, Miberia.AnsiSql.AST.ISqlCreateIndexOption
  {
    public const String NodeName = "IncludeColumns";
    public readonly TSqlKeyword Include;
    public readonly Miberia.AnsiSql.AST.SqlColumnNameList ColumnNameList;
    /// <summary>
    /// Calling MemberValidation inside the argument list makes the check run before any base
    /// constructor. It either returns true or throws, so include is passed on unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlIncludeColumns(TSqlKeyword include,Miberia.AnsiSql.AST.SqlColumnNameList columnNameList) : this(MemberValidation(include, columnNameList) ? include : null,columnNameList,0)
    {
    }
    /// <summary>
    /// Checks Include before ColumnNameList and names only the first null member, so when both are
    /// null the exception reports "Include".
    /// </summary>
    [ExcludeFromCodeCoverage]
    static Boolean MemberValidation(TSqlKeyword include,Miberia.AnsiSql.AST.SqlColumnNameList columnNameList)
    {
      String nullMemberName = null;
      if(include == null)
        nullMemberName = "Include";
      else if(columnNameList == null)
        nullMemberName = "ColumnNameList";

      if(nullMemberName!=null)
      {
        throw new ArgumentNullException(nullMemberName,
            "TSqlIncludeColumns must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// Skips validation and passes 0 to the base instead of a location. The serializer uses it to
    /// rebuild a node from stored members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlIncludeColumns(TSqlKeyword include,Miberia.AnsiSql.AST.SqlColumnNameList columnNameList,Int32 __filler) : base(0)
    {
      this.Include = include;
      this.ColumnNameList = columnNameList;
    }
    
    [ExcludeFromCodeCoverage]
    internal TSqlIncludeColumns(TSqlKeyword include,Miberia.AnsiSql.AST.SqlColumnNameList columnNameList,ref LocationInfo locationInfo) : this(ref locationInfo,MemberValidation(include, columnNameList) ? include : null,columnNameList)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected TSqlIncludeColumns(ref LocationInfo locationInfo,TSqlKeyword include,Miberia.AnsiSql.AST.SqlColumnNameList columnNameList) : base(ref locationInfo,false)
    {
      this.Include = include;
      this.ColumnNameList = columnNameList;
    }

    /// <summary>
    /// The error-node constructors assign neither field, so Include and ColumnNameList stay null on
    /// such nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlIncludeColumns(ref LocationInfo locationInfo,bool isError) : base(ref locationInfo,isError)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TSqlIncludeColumns(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TSqlIncludeColumns(ref LocationInfo locationInfo) : base(ref locationInfo,true)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected TSqlIncludeColumns(PlainAtom node):base(node)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected override Int32 AstType { get { return TSqlConstants.IncludeColumns; } }

    /// <summary>
    /// Slot 0 is Include and slot 1 is ColumnNameList. Any other index throws, which matches a
    /// SlotCount of 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Int32 GetSlot(Int32 index, ref Slot slot)
    {
      if (index == 0)
        return slot.Fill(this.Include);
      if (index == 1)
        return slot.Fill(this.ColumnNameList);
      throw new ArgumentException("Index out of bounds");
    }

    /// <summary>Number of non-null properties in this class.</summary>
    [ExcludeFromCodeCoverage]
    protected override Int32 SlotCount { get { return 2; } }
    
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlIncludeColumns, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// Only the column list can be replaced. Include is always carried over, and a null argument
    /// keeps the current list, so Copy() with no arguments gives a node with the same members,
    /// linked to this one through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlIncludeColumns Copy(Miberia.AnsiSql.AST.SqlColumnNameList columnNameList = null,ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = TSqlEmit.Instance.CreateIncludeColumns(this.Include,columnNameList ?? this.ColumnNameList);
      this.TrackCopy(copy,trackerTokenSource);
      return copy;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Both members go through the replacer context, Include first, matching the emitter's
      // parameter order.
      return TSqlEmit.Instance.CreateIncludeColumns(ctx.Apply(this.Include),ctx.Apply(this.ColumnNameList));
    }

    /// <summary>Factory to create <see cref="TSqlIncludeColumns"/> instances.</summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlIncludeColumns, Builder>
    {
      protected override TSqlIncludeColumns CreateErrorNode(ref LocationInfo location)
      { return new TSqlIncludeColumns(ref location); }
      
      protected override TSqlIncludeColumns CreateErrorNode(Sequence<PlainAtom> text)
      { return new TSqlIncludeColumns(text); }

      public override Builder CreateBuilder(TSqlIncludeColumns node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer:Compound.CompoundSerializer<TSqlIncludeColumns>
    {
      public override Int64 Key { get {return uniqueKey; } }

      protected override void WriteChildren(TSqlIncludeColumns node,SerializerContext ctx)
      {
        // Include is written before ColumnNameList, and CreateObject reads and casts them back by
        // position in the same order.
        ctx.Write(node.Include);
        ctx.Write(node.ColumnNameList);
      }

      protected override TSqlIncludeColumns CreateObject(SerializerContext ctx)
      {
        return new TSqlIncludeColumns((TSqlKeyword)ctx.Read(),(Miberia.AnsiSql.AST.SqlColumnNameList)ctx.Read(),0);
      }
    }

    /// <summary>Builder used to create <see cref="TSqlIncludeColumns"/> instances.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlIncludeColumns>
    {

      /// <summary>
      /// Holds either a finished column list in Value or a nested builder. BuildImpl prefers the
      /// nested builder's output when one is attached.
      /// </summary>
      BaseBuilder.Member<Miberia.AnsiSql.AST.SqlColumnNameList> columnNameList;

      /// <summary>
      /// The builder does not hold Include; only the origin's column list is loaded.
      /// </summary>
      public Builder(TSqlIncludeColumns origin = null):base(origin)
      {
        if(origin!=null)
        {
          this.columnNameList.Value = origin.ColumnNameList;
        }
      }

      public override Int32 TypeId { get { return TSqlConstants.IncludeColumns; } }

      /// <summary>
      /// The setter rejects null, so the list can be unset only if it was never assigned.
      /// </summary>
      public Miberia.AnsiSql.AST.SqlColumnNameList ColumnNameList { get { return columnNameList.Value; } set { this.columnNameList.SetValue(value ?? throw new ArgumentNullException("value", "ColumnNameList value can't be null."), this); } }

      public TBuilder GetColumnNameListBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
      where TNode:Miberia.AnsiSql.AST.SqlColumnNameList
      where TBuilder:BaseBuilder,Zenletia.Common.AST.IAstBuilder<TNode>
      {
        // Passes the member by reference so GetBuilder can read and update this builder's own
        // field.
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlColumnNameList,TNode,TBuilder>(factory,ref this.columnNameList);
      }

      public Miberia.AnsiSql.AST.SqlColumnNameList.Builder GetColumnNameListBuilder()
      {
        // Convenience overload that uses the standard SqlColumnNameList factory.
        return this.GetColumnNameListBuilder(Miberia.AnsiSql.AST.SqlColumnNameList.Factory);
      }

      public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlColumnNameList
      {
        columnNameList.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlColumnNameList>)builder,this);
      }

      public MemberProxy<Miberia.AnsiSql.AST.SqlColumnNameList> GetColumnNameListSlot()
      {
        // The lambda returns the field by reference, so the proxy works directly on this builder's
        // member.
        return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlColumnNameList>(this, builder=> ref builder.columnNameList);
      }

      /// <summary>
      /// A nested builder is built first and takes precedence over a stored value. With an origin,
      /// a list that is still null makes Copy fall back to the origin's list. Without an origin,
      /// the emitter receives the list as it is, and an ArgumentNullException becomes the builder's
      /// missing-member error.
      /// </summary>
      protected override TSqlIncludeColumns BuildImpl()
      {
          if (Origin != null)
            return Origin.Copy(columnNameList.Builder?.Build() ?? columnNameList.Value, CopyTrackerToken);
          else
          {
              try
                {                    
                    return TSqlEmit.Instance.IncludeColumns(columnNameList.Builder?.Build() ?? columnNameList.Value, Comments); 
                }
                catch
                (ArgumentNullException ex)
                { throw GetMissingMemberException(ex); }
          }
      }
    }
    /// <summary>
    /// The serializer reports this key for this node type.
    /// </summary>
    private const Int64 uniqueKey = 639276723842141819L;
    private static NodeFactory factory;
  }

}
