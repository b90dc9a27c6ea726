/*
 * Represents the PostgreSQL ALL [PRIVILEGES] (name, ...) clause as an immutable node with three
 * children: the ALL keyword, an optional PRIVILEGES keyword and a parenthesized name list. The
 * internal constructors reject a null All or NameList. The serializer and the error-node paths use
 * protected constructors that skip that check. GetSlot, the serializer and Replace all handle the
 * children in the same order: All, Privileges, NameList. Changes go either through Copy, which
 * keeps any member passed as null, or through the nested Builder, which ends in Copy when it has
 * an origin and in the emitter otherwise.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.Pg.Sql.Ast
{
  /// <summary>
  /// all_privileges
  ///   : ALL_k_SQL99 PRIVILEGES_r_BSD_K? naked_parenthesized_name_list
  ///    ;
  /// </summary>
  public class PgAllPrivileges : SqlAllPrivileges
  {
    /// <summary>
    /// Required member; the validating constructors reject null, but the error-node constructors
    /// never set it, so it stays null there.
    /// </summary>
    public readonly SqlParenthesizedNameList NameList;

    public const string NodeName = "AllPrivileges";

    /// <summary>
    /// Set once by the static constructor from PgLanguageServices.InitToken, so that class is
    /// initialized before the first node of this type; the instance constructors only read it.
    /// </summary>
    private static readonly Nil InitToken;
    /// <summary>
    /// Returned as the Serializer's Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723731818912L;

    static PgAllPrivileges()
    {
      InitToken = PgLanguageServices.InitToken;
    }

    /// <summary>
    /// Validation runs inside the initializer argument because statements cannot come before a
    /// constructor initializer; MemberValidation either throws or returns true, so all passes
    /// through unchanged.
    /// </summary>
    internal PgAllPrivileges(SqlKeyword all, Option<SqlKeyword> privileges, SqlParenthesizedNameList nameList)
      : this(MemberValidation(all, nameList) ? all : null, privileges, nameList, 0)
    { }
    private static bool MemberValidation(SqlKeyword all, SqlParenthesizedNameList nameList)
    {
      // All is checked before NameList, so when both are null the exception names All; Privileges
      // is an Option and is not checked.
      var __argument_name = all == null ? "All" : null;
      __argument_name = __argument_name == null ? nameList == null ? "NameList" : null : __argument_name;
      if (__argument_name != null)
        throw new System.ArgumentNullException(__argument_name, "PgAllPrivileges must not contain null members.");
      return true;
    }
    /// <summary>
    /// The int argument only sets this signature apart from the validating one; the serializer
    /// calls this constructor directly.
    /// </summary>
    protected PgAllPrivileges(SqlKeyword all, Option<SqlKeyword> privileges, SqlParenthesizedNameList nameList, int __filler)
      : base(all, privileges, 0)
    {
      var _ = InitToken;
      this.NameList = nameList;
    }

    /// <summary>
    /// Same null check as the constructor above, with a source location passed to the base.
    /// </summary>
    internal PgAllPrivileges(SqlKeyword all, Option<SqlKeyword> privileges, SqlParenthesizedNameList nameList, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(all, nameList) ? all : null, privileges, nameList)
    { }
    protected PgAllPrivileges(ref LocationInfo locationInfo, SqlKeyword all, Option<SqlKeyword> privileges, SqlParenthesizedNameList nameList)
      : base(ref locationInfo, all, privileges)
    {
      var _ = InitToken;
      this.NameList = nameList;
    }

    protected PgAllPrivileges(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      var _ = InitToken;
    }

    protected internal PgAllPrivileges(Sequence<PlainAtom> text)
      : base(text)
    {
      var _ = InitToken;
    }

    /// <summary>
    /// Error node at a location: passes isError true to the base, and NameList stays null.
    /// </summary>
    protected internal PgAllPrivileges(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      var _ = InitToken;
    }

    protected PgAllPrivileges(PlainAtom node)
      : base(node)
    {
      var _ = InitToken;
    }

    protected override int AstType { get { return PgConstants.AllPrivileges; } }

    /// <summary>
    /// Slot 0 is All, 1 is Privileges and 2 is NameList, matching SlotCount; the Option fills the
    /// slot itself whether it is present or empty, and any other index throws.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(this.All);
        case 1: return this.Privileges.Fill(ref slot);
        case 2: return slot.Fill(this.NameList);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    protected override int SlotCount { get { return 3; } }

    private static NodeFactory factory;
    private class NodeFactory : global::Zenletia.Common.AST.Factory<PgAllPrivileges, Builder>
    {
      protected override PgAllPrivileges CreateErrorNode(ref LocationInfo location)
      {
        return new PgAllPrivileges(ref location);
      }

      protected override PgAllPrivileges CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PgAllPrivileges(text);
      }

      public override Builder CreateBuilder(PgAllPrivileges node)
      {
        return new Builder(node);
      }
    }

    /// <returns>The singleton factory for the AllPrivileges node.
    /// The factory is a singleton object unique for each <see cref="AST.INodeFactory"/> type.</returns>
    public static Factory<PgAllPrivileges, Builder> Factory
    {
      get
      {
        // Created on first access and reused after that.
        return factory ?? (factory = new NodeFactory());
      }
    }

    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgAllPrivileges>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(PgAllPrivileges node, SerializerContext ctx)
      {
        // Children are written in slot order, and CreateObject must read them back in exactly this
        // order.
        ctx.Write(node.All);
        node.Privileges.Serialize(ctx);
        ctx.Write(node.NameList);
      }

      protected override PgAllPrivileges CreateObject(SerializerContext ctx)
      {
        // Uses the unvalidated constructor, so this path does not reject null members that are
        // read back.
        return new PgAllPrivileges((SqlKeyword)ctx.Read(), global::Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), (SqlParenthesizedNameList)ctx.Read(), 0);
      }
    }

    /// <param name="privileges">The PRIVILEGES member value for the new AST node.</param>
    /// <param name="nameList">The NameList member value for the new AST node.</param>
    public PgAllPrivileges Copy(bool? privileges = null, SqlParenthesizedNameList nameList = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null privileges keeps the current Option, true stores a keyword made from a fixed
      // Keyword value, and false stores an empty Option; a null nameList keeps the current list.
      // Example: Copy(false) on a node with PRIVILEGES yields one with the same All and NameList
      // and no PRIVILEGES.
      var newNode = PgEmit.Instance.CreateAllPrivileges(this.All, privileges.HasValue ? privileges.Value ? (Option<SqlKeyword>)(SqlKeyword)(global::Miberia.AnsiSql.AST.Keyword)436 : Option.Empty : this.Privileges, nameList ?? this.NameList);

      // Records the new node as a copy of this one, through the given token source.
      this.TrackCopy(newNode, trackerTokenSource);

      return newNode;
    }

    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds the node from its children after the replacer context is applied to each of them.
      return PgEmit.Instance.CreateAllPrivileges(ctx.Apply(this.All), ctx.Apply(this.Privileges), ctx.Apply(this.NameList));
    }

    public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

    public class Builder : CompoundBuilder<PgAllPrivileges>
    {
      /// <summary>
      /// Null means no change, because Copy keeps the origin's Privileges when it receives null.
      /// </summary>
      private bool? privileges;
      /// <summary>
      /// Holds either a finished list or a nested builder; BuildImpl prefers the nested builder's
      /// result over the stored value.
      /// </summary>
      private BaseBuilder.Member<SqlParenthesizedNameList> nameList;

      public Builder(PgAllPrivileges origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          // Set only when the origin has PRIVILEGES; otherwise the field stays null, so a build
          // that starts from the origin leaves its empty Option as it is.
          if (origin.Privileges.HasValue)
            this.privileges = origin.Privileges.HasValue;
          this.nameList.Value = origin.NameList;
        }
      }

      public override int TypeId { get { return PgConstants.AllPrivileges; } }

      public bool? Privileges
      {
        get { return this.privileges; }
        set
        {
          this.privileges = value;
          this.SetModified();
        }
      }

      public SqlParenthesizedNameList NameList
      {
        get { return this.nameList.Value; }
        // NameList is required, so null is rejected here rather than at build time.
        set { this.nameList.SetValue(value ?? throw new ArgumentNullException("value", "NameList value can't be null."), this); }
      }

      public TBuilder GetNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlParenthesizedNameList
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlParenthesizedNameList, TNode, TBuilder>(factory, ref this.nameList);
      }

      public SqlParenthesizedNameList.Builder GetNameListBuilder()
      {
        return this.GetNameListBuilder<SqlParenthesizedNameList, SqlParenthesizedNameList.Builder>(SqlParenthesizedNameList.Factory);
      }

      public void SetNameListBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlParenthesizedNameList
      {
        this.nameList.SetBuilder((IAstBuilder<SqlParenthesizedNameList>)builder, this);
      }

      public MemberProxy<SqlParenthesizedNameList> GetNameListSlot()
      {
        return BaseBuilder.CreateMemberProxy<Builder, SqlParenthesizedNameList>(this, builder => ref builder.nameList);
      }

      protected override PgAllPrivileges BuildImpl()
      {
        // With an origin, members left null fall back to the origin's values through Copy's null
        // handling.
        if (this.Origin != null)
          return this.Origin.Copy(this.privileges, ((IBuilder<SqlParenthesizedNameList>)this.nameList.Builder)?.Build() ?? this.nameList.Value, this.CopyTrackerToken);
        try
        {
          return PgEmit.Instance.AllPrivileges(this.privileges, ((IBuilder<SqlParenthesizedNameList>)this.nameList.Builder)?.Build() ?? this.nameList.Value, this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          // A null member reported by the emitter becomes the builder's missing-member exception.
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
