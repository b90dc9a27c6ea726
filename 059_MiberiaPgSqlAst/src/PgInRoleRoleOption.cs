/*
 * Holds an optional IN keyword, a required role keyword and a required name list as one immutable
 * syntax node, with extra constructors for error nodes. Its children are exposed through three
 * indexed slots in the order In, Role, NameList, and the serializer writes and reads them in that
 * same order. The nested Builder tracks only the IN flag and the name list. When the Builder wraps
 * an existing node it rebuilds through Copy, which keeps that node's Role; otherwise it creates
 * the node through PgEmit. Replace builds a node from the three children after a replacer context
 * has been applied to each.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
namespace Miberia.Pg.Sql.Ast
{
#region Node

[ExcludeFromCodeCoverage]
  public  class PgInRoleRoleOption : PgCompound, IPgRoleOption
  {
#region structural properties

    /// <summary>
    /// Empty when the IN keyword is absent; it is the only child allowed to be missing, since
    /// validation checks just Role and NameList.
    /// </summary>
    public readonly Option<SqlKeyword> In;
    public readonly SqlKeyword Role;
    public readonly SqlNameList NameList;
#endregion
#region binding

    public const string NodeName = "InRoleRoleOption";
    /// <summary>
    /// Identifies this node type to serialization through Serializer.Key.
    /// </summary>
    const long uniqueKey = 639276723732191164L;

    /// <summary>
    /// Checks Role before NameList, so when both are null the exception names Role; it returns true
    /// only so it can run inside a constructor initializer, ahead of the base call.
    /// </summary>
    static bool MemberValidation(SqlKeyword role, SqlNameList nameList)
    {
        string memberName = null;
        if(role == null)  { memberName = "Role"; }
        else if(nameList == null)  { memberName = "NameList"; }
        if(memberName != null) { throw new ArgumentNullException(memberName, "PgInRoleRoleOption must not contain null members."); }
        return true;
    }
    #endregion


    [ExcludeFromCodeCoverage]
    internal PgInRoleRoleOption(Option<SqlKeyword> @in, SqlKeyword role, SqlNameList nameList) : this(MemberValidation(role, nameList) ? @in : default, role, nameList, 0) { }

    [ExcludeFromCodeCoverage]
    internal PgInRoleRoleOption(Option<SqlKeyword> @in, SqlKeyword role, SqlNameList nameList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(role, nameList) ? @in : default, role, nameList) { }

    /// <summary>
    /// Stores the children as given, without validation; the int parameter is not read and only
    /// separates this overload from the validating one.
    /// </summary>
    protected
    PgInRoleRoleOption(Option<SqlKeyword> @in, SqlKeyword role, SqlNameList nameList, int __filler)
      : base(0)
    {
      this.In = @in;
      this.Role = role;
      this.NameList = nameList;
    }

    /// <summary>
    /// Like the unchecked overload, but it carries source location and passes false as the error
    /// flag.
    /// </summary>
    protected PgInRoleRoleOption(ref LocationInfo locationInfo, Option<SqlKeyword> @in, SqlKeyword role, SqlNameList nameList)
      : base(ref locationInfo, false)
    {
      this.In = @in;
      this.Role = role;
      this.NameList = nameList;
    }

    /// <summary>
    /// The constructors from here on set no children, so Role and NameList stay null; the factory
    /// uses the location and text forms to create error nodes.
    /// </summary>
    protected
    PgInRoleRoleOption(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    protected internal
    PgInRoleRoleOption(Sequence<PlainAtom> text)
      : base(text)
    {
    }


    protected internal PgInRoleRoleOption(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    protected
    PgInRoleRoleOption(PlainAtom node)
      : base(node)
    {
    }

    protected override int AstType
    { get { return PgConstants.InRoleRoleOption; } }

    /// <summary>
    /// Maps a slot index to a child: 0 is In, filled by the Option itself; 1 is Role; 2 is
    /// NameList. Any other index throws, in line with SlotCount returning 3.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
     switch(index) {
       case 0: return In.Fill(ref slot);
       case 1: return slot.Fill(Role);
       case 2: return slot.Fill(NameList);
     }
     throw new ArgumentException("Index out of bounds");
    }

    protected override int SlotCount {
      get { return 3; }
    }
    #region Factory
#region constructors
   /// <summary>
   /// Created on the first access to Factory and reused afterwards.
   /// </summary>
   private static NodeFactory factory;
    public static Factory<PgInRoleRoleOption, PgInRoleRoleOption.Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
       private class NodeFactory : Factory<PgInRoleRoleOption, PgInRoleRoleOption.Builder>
    {
      protected override PgInRoleRoleOption CreateErrorNode(ref LocationInfo location)
      {
          return new PgInRoleRoleOption(ref location);
      }
      protected override PgInRoleRoleOption CreateErrorNode(Sequence<PlainAtom> text)
      {
          return new PgInRoleRoleOption(text);
      }
      public override PgInRoleRoleOption.Builder CreateBuilder(PgInRoleRoleOption node)
      {
          return new PgInRoleRoleOption.Builder(node);
      }
    }
#endregion
    #endregion

#region Serialization
    [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgInRoleRoleOption>
    {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// The write order In, Role, NameList must match the read order in CreateObject.
      /// </summary>
      protected override void WriteChildren(PgInRoleRoleOption node, SerializerContext ctx)
      {
        node.In.Serialize(ctx);
        ctx.Write<SqlKeyword>(node.Role);
        ctx.Write<SqlNameList>(node.NameList);
      }

      protected override PgInRoleRoleOption CreateObject(SerializerContext ctx)
      {
        // Uses the unchecked constructor, so the children are restored exactly as they were read.
        return new PgInRoleRoleOption(
          Option<SqlKeyword>.Read(ctx),
          (SqlKeyword)ctx.Read(),
          (SqlNameList)ctx.Read(),
          0);
      }
    }
  #endregion

#region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgInRoleRoleOption>
    {
      /// <summary>
      /// Null means the origin's In is kept when building through Copy; true adds the IN keyword
      /// and false removes it.
      /// </summary>
      private bool? @in;
      private Member<SqlNameList> nameList;
      public Builder(PgInRoleRoleOption origin = null)
        : base(origin)
      {
        if (origin != null) {
          // Set to true when the origin has In and to null otherwise, never to false, so an
          // unmodified builder leaves In as it was.
          this.@in = origin.In.HasValue ? true : null;
          this.nameList.Value = origin.NameList;
        }
      }
      public override int TypeId {
        get { return PgConstants.InRoleRoleOption; }
      }
      public bool? In
      {
           get { return this.@in; }
           set { this.@in = value; SetModified(); }
       }
      public SqlNameList NameList
      {
           get { return this.nameList.Value; }
           // Null is rejected even when there is an origin, so NameList can be replaced but not
           // cleared.
           set { this.nameList.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NameList value can't be null."), this); }
       }
      public TBuilder GetNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlNameList
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref nameList);
      }
      public SqlNameList.Builder GetNameListBuilder()
      {
        return this.GetNameListBuilder<SqlNameList, SqlNameList.Builder>(SqlNameList.Factory);
      }
      public void SetNameListBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlNameList
      {
        this.nameList.SetBuilder(builder, this);
      }
      /// <summary>
      /// The proxy reaches the nameList member by reference, so changes made through it land in
      /// this builder.
      /// </summary>
      public MemberProxy<SqlNameList> GetNameListSlot()
      {
        return CreateMemberProxy<Builder, SqlNameList>(this, b => ref b.nameList);
      }
      /// <summary>
      /// A child builder set for NameList takes priority over the stored value. With an origin,
      /// Copy keeps the origin's Role; for example, an origin that has In, with In then set to
      /// false, yields a copy whose In is empty. Without an origin, PgEmit builds the node with
      /// Comments.
      /// </summary>
      protected override PgInRoleRoleOption BuildImpl()
      {
        if(Origin != null) {
          return Origin.Copy(
                          @in,
                          ((IBuilder<SqlNameList>)nameList.Builder)?.Build() ?? nameList.Value,
                          this.CopyTrackerToken);
        }
        else {
          try {
            return PgEmit.Instance.InRoleRoleOption(
                          @in,
                          ((IBuilder<SqlNameList>)nameList.Builder)?.Build() ?? nameList.Value,
                          Comments);
          }
          catch(ArgumentNullException ex) { throw GetMissingMemberException(ex); }
        }
      }
    } // class Builder
#endregion

    #region Deconstruct

    [ExcludeFromCodeCoverage]
    public PgInRoleRoleOption Copy(
        bool? @in=null,
        SqlNameList nameList = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = PgEmit.Instance.CreateInRoleRoleOption(
                      @in.HasValue ? @in.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.In : (Option<SqlKeyword>)Option.Empty : this.In,
                      Role,
                      nameList ?? this.NameList);
    // Records the new node as a copy of this one, using the optional token source.
    this.TrackCopy(copy, trackerTokenSource);
    return copy;
    }
    #endregion
    #region Replace

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return PgEmit.Instance.CreateInRoleRoleOption(
                      ctx.Apply(this.In),
                      ctx.Apply(this.Role),
                      ctx.Apply(this.NameList));
    }

    #endregion
  } // class PgInRoleRoleOption

#endregion
} // namespace Miberia.Pg.Sql.Ast
