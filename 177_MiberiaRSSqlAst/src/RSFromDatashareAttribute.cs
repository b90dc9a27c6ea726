/*
 * Models a FROM DATASHARE database attribute as an immutable syntax-tree node with ten children,
 * four of them optional. Nodes come from three places: constructors that check the required
 * children, the Serializer, which rebuilds them from a stream without that check, and RSEmit,
 * which Copy, Replace and the Builder all call. GetSlot and SlotCount expose the children by index
 * in declaration order, and the Serializer writes and reads them in that same order. The nested
 * Builder keeps only the children a caller may change and turns them back into a node in one of
 * two ways: by copying its origin or, when there is none, by emitting a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;


namespace Miberia.RS.Sql.Ast {

/// <summary>
/// Children held as Option values may be empty; every other child is required by the validating
/// constructors.
/// </summary>
public class RSFromDatashareAttribute : RSCompound, IPgDatabaseAttribute {
  public readonly SqlKeyword From;
  public readonly RSKeyword DataShare;
  public readonly SqlName Name;
  public readonly Option<SqlKeyword> With;
  public readonly Option<RSKeyword> Permissions;
  public readonly SqlKeyword Of;
  public readonly Option<RSKeyword> Account;
  public readonly Option<SqlLiteral> AccountId;
  public readonly RSKeyword Namespace;
  public readonly SqlLiteral NamespaceName;

  public const string NodeName = "FromDatashareAttribute";
  /// <summary>
  /// Returned by Serializer.Key to tag this node type in serialized data.
  /// </summary>
  private const long uniqueKey = 639276723832747970L;
  /// <summary>
  /// MemberValidation runs inside the argument list of the chained constructor call, so a missing
  /// required child throws before the base constructor runs; since it returns true, from is passed
  /// on unchanged.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  internal RSFromDatashareAttribute(SqlKeyword from, RSKeyword dataShare, SqlName name, Option<SqlKeyword> @with, Option<RSKeyword> permissions, SqlKeyword of, Option<RSKeyword> account, Option<SqlLiteral> accountId, RSKeyword @namespace, SqlLiteral namespaceName) : this((MemberValidation(from, dataShare, name, of, @namespace, namespaceName)? from:null), dataShare, name, @with, permissions, of, account, accountId, @namespace, namespaceName, 0) {
  }
  /// <summary>
  /// Reports only the first missing required child in declaration order: with Name and Of both
  /// null, the exception names Name. The optional children are not checked.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  private static bool MemberValidation(SqlKeyword from, RSKeyword dataShare, SqlName name, SqlKeyword of, RSKeyword @namespace, SqlLiteral namespaceName) {
    {
      // The nested conditionals yield the name of the first null member, or null when all six are
      // set.
      String missing = ((from == null)? "From" :((dataShare == null)? "DataShare" :((name == null)? "Name" :((of == null)? "Of" :((@namespace == null)? "Namespace" :((namespaceName == null)? "NamespaceName" : null))))));
      if ((missing != null)) {
        throw new ArgumentNullException(missing,"RSFromDatashareAttribute must not contain null members.");
      }
    }
    return true;
  }
  /// <summary>
  /// Stores the children as given with no null check; __filler only tells this overload apart from
  /// the internal one, and the Serializer's CreateObject uses it.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  protected RSFromDatashareAttribute(SqlKeyword from, RSKeyword dataShare, SqlName name, Option<SqlKeyword> @with, Option<RSKeyword> permissions, SqlKeyword of, Option<RSKeyword> account, Option<SqlLiteral> accountId, RSKeyword @namespace, SqlLiteral namespaceName, int __filler) : base(0){
    this.From = from;
    this.DataShare = dataShare;
    this.Name = name;
    this.With = @with;
    this.Permissions = permissions;
    this.Of = of;
    this.Account = account;
    this.AccountId = accountId;
    this.Namespace = @namespace;
    this.NamespaceName = namespaceName;
  }
  /// <summary>
  /// Same validation as the first internal constructor, with the source location passed on to the
  /// base.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  internal RSFromDatashareAttribute(SqlKeyword from, RSKeyword dataShare, SqlName name, Option<SqlKeyword> @with, Option<RSKeyword> permissions, SqlKeyword of, Option<RSKeyword> account, Option<SqlLiteral> accountId, RSKeyword @namespace, SqlLiteral namespaceName, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(from, dataShare, name, of, @namespace, namespaceName)? from:null), dataShare, name, @with, permissions, of, account, accountId, @namespace, namespaceName) {
  }
  [ExcludeFromCodeCoverage()]
  protected RSFromDatashareAttribute(ref LocationInfo locationInfo, SqlKeyword from, RSKeyword dataShare, SqlName name, Option<SqlKeyword> @with, Option<RSKeyword> permissions, SqlKeyword of, Option<RSKeyword> account, Option<SqlLiteral> accountId, RSKeyword @namespace, SqlLiteral namespaceName) : base(ref locationInfo, false) {
    this.From = from;
    this.DataShare = dataShare;
    this.Name = name;
    this.With = @with;
    this.Permissions = permissions;
    this.Of = of;
    this.Account = account;
    this.AccountId = accountId;
    this.Namespace = @namespace;
    this.NamespaceName = namespaceName;
  }
  [ExcludeFromCodeCoverage()]
  protected RSFromDatashareAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
  }
  /// <summary>
  /// Error node built from raw text; every child stays null.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  protected internal RSFromDatashareAttribute(Sequence<PlainAtom> text) : base(text) {
  }
  /// <summary>
  /// Error node at a location, made by passing isError as true; every child stays null.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  protected internal RSFromDatashareAttribute(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
  }
  [ExcludeFromCodeCoverage()]
  protected RSFromDatashareAttribute(PlainAtom node) : base(node) {
  }

  [ExcludeFromCodeCoverage()]
  protected override int AstType {
    get {
      return RSConstants.FromDatashareAttribute;
    }
  }

  [ExcludeFromCodeCoverage()]
  protected override int GetSlot(int index, ref Slot slot) {
    switch(index) {

      case 0: return slot.Fill(From);
      case 1: return slot.Fill(DataShare);
      // The cast picks the ICompound overload of Fill for the name child.
      case 2: return slot.Fill((ICompound)Name);
      case 3: return With.Fill(ref slot);
      case 4: return Permissions.Fill(ref slot);
      case 5: return slot.Fill(Of);
      case 6: return Account.Fill(ref slot);
      case 7: return AccountId.Fill(ref slot);
      case 8: return slot.Fill(Namespace);
      case 9: return slot.Fill(NamespaceName);
      default:
      throw new ArgumentException("Index out of bounds");
    }
  }

  /// <summary>
  /// Matches the ten cases handled by GetSlot.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  protected override int SlotCount {
    get {
      return 10;
    }
  }

  private static NodeFactory factory;
  /// <summary>
  /// The NodeFactory is created on first access and then reused from the static field.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  public static Factory<RSFromDatashareAttribute, Builder> Factory {
    get {
      return factory ?? (factory = new NodeFactory());
    }
  }
  /// <summary>
  /// A null argument keeps the current child. The bool? flags set the optional keywords: true
  /// inserts the standard keyword, false empties the option, and null keeps it. For example,
  /// Copy(permissions: false) on a node that has PERMISSIONS yields a node without it, with the
  /// other children shared. accountId is an Option wrapped in a nullable, so an empty Option clears
  /// the account id while null keeps it. From, DataShare, Of and Namespace are always reused.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  public RSFromDatashareAttribute Copy(SqlName name = null, bool? @with = null, bool? permissions = null, bool? account = null, Option<SqlLiteral>? accountId = null, SqlLiteral namespaceName = null, ICopyTrackerTokenSource trackerTokenSource = null) {
    RSFromDatashareAttribute result = RSEmit.Instance.CreateFromDatashareAttribute(From, DataShare, name ?? Name,
      (@with.HasValue ? (@with.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.With : (Option<SqlKeyword>)Option.Empty) : With),
      (permissions.HasValue ? (permissions.Value ? (Option<RSKeyword>)(RSKeyword)Keyword.Permissions : (Option<RSKeyword>)Option.Empty) : Permissions),
      Of,
      (account.HasValue ? (account.Value ? (Option<RSKeyword>)(RSKeyword)Keyword.Account : (Option<RSKeyword>)Option.Empty) : Account),
      (accountId.HasValue ? accountId.Value : AccountId),
      Namespace,
      ((namespaceName == null)? NamespaceName:namespaceName));
    // Registers result as a copy of this node with the given tracker token source.
    this.TrackCopy(result, trackerTokenSource);
    return result;
  }

  [ExcludeFromCodeCoverage()]
  protected override Compound Replace(ReplacerContext ctx) {
    // Applies the replacer context to every child, optional ones included, and emits a new node
    // from the results.
    return RSEmit.Instance.CreateFromDatashareAttribute(ctx.Apply(From), ctx.Apply(DataShare), ctx.Apply(Name), ctx.Apply(With), ctx.Apply(Permissions), ctx.Apply(Of), ctx.Apply(Account), ctx.Apply(AccountId), ctx.Apply(Namespace), ctx.Apply(NamespaceName));
  }
  [ExcludeFromCodeCoverage()]
  private class NodeFactory : Factory<RSFromDatashareAttribute, Builder> {
    protected override RSFromDatashareAttribute CreateErrorNode(ref LocationInfo location) {
      return new RSFromDatashareAttribute(ref location);
    }

    protected override RSFromDatashareAttribute CreateErrorNode(Sequence<PlainAtom> text) {
      return new RSFromDatashareAttribute(text);
    }

    public override Builder CreateBuilder(RSFromDatashareAttribute node) {
      return new Builder(node);
    }
  }

  /// <summary>
  /// Exported through MEF as an ISerializerDelegate so composition can find it.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<RSFromDatashareAttribute> {
    public  override long Key {
      get {
        return RSFromDatashareAttribute.uniqueKey;
      }
    }

    /// <summary>
    /// The write order here must match the read order in CreateObject; optional children write
    /// themselves through Serialize.
    /// </summary>
    protected override void WriteChildren(RSFromDatashareAttribute node, SerializerContext ctx) {
      ctx.Write(node.From);
      ctx.Write(node.DataShare);
      ctx.Write(node.Name);
      node.With.Serialize(ctx);
      node.Permissions.Serialize(ctx);
      ctx.Write(node.Of);
      node.Account.Serialize(ctx);
      node.AccountId.Serialize(ctx);
      ctx.Write(node.Namespace);
      ctx.Write(node.NamespaceName);
    }

    protected override RSFromDatashareAttribute CreateObject(SerializerContext ctx) {
      // C# evaluates arguments left to right, so the Read calls take the children in the order
      // WriteChildren wrote them. The filler constructor then skips the null check.
      return new RSFromDatashareAttribute((SqlKeyword) ctx.Read(), (RSKeyword) ctx.Read(), (SqlName) ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<RSKeyword>.Read(ctx), (SqlKeyword) ctx.Read(), Option<RSKeyword>.Read(ctx), Option<SqlLiteral>.Read(ctx), (RSKeyword) ctx.Read(), (SqlLiteral) ctx.Read(), 0);
    }
  }

  /// <summary>
  /// Holds only Name, the three optional keyword flags, AccountId and NamespaceName; the fixed
  /// keywords come from the origin or from RSEmit.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  public class Builder : CompoundBuilder<RSFromDatashareAttribute> {
    BaseBuilder.Member<SqlName> name;
    bool? @with;
    bool? permissions;
    bool? account;
    SqlLiteral accountId;
    SqlLiteral namespaceName;

    /// <summary>
    /// From an origin, each flag is set to true only when its keyword is present and is otherwise
    /// left null, and accountId stays null when the origin has none. A null flag then means "keep
    /// the origin's value" when BuildImpl copies.
    /// </summary>
    public Builder(RSFromDatashareAttribute origin = default(RSFromDatashareAttribute)) : base(origin){
      if ((origin != null)) {
        this.name.Value = origin.Name;
        if (origin.With.HasValue) {
          this.@with = origin.With.HasValue;
        }
        if (origin.Permissions.HasValue) {
          this.permissions = origin.Permissions.HasValue;
        }
        if (origin.Account.HasValue) {
          this.account = origin.Account.HasValue;
        }
        if (origin.AccountId.HasValue) {
          this.accountId = origin.AccountId.Value;
        }
        this.namespaceName = origin.NamespaceName;
      }
    }

    public override int TypeId {
      get {
        return RSConstants.FromDatashareAttribute;
      }
    }

    public SqlName Name {
      get {
        return this.name.Value;
      }
      set {
        // Null is rejected always, even when the builder has an origin.
        this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
      }
    }

    /// <summary>
    /// Returns a nested builder for the name child, made by the given factory and bound to the name
    /// member.
    /// </summary>
    public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
      return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
    }

    public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
      this.name.SetBuilder((IAstBuilder<SqlName>)builder, this);
    }

    public MemberProxy<SqlName> GetNameSlot() {
      // The proxy reaches the name member by reference, so writes through it land in this builder.
      return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.name);
    }

    /// <summary>
    /// true adds the WITH keyword and false removes it; null keeps the origin's choice when
    /// building from an origin.
    /// </summary>
    public bool? With {
      get {
        return this.@with;
      }
      set {
        this.@with = value;
        this.SetModified();
      }
    }

    public bool? Permissions {
      get {
        return this.permissions;
      }
      set {
        this.permissions = value;
        this.SetModified();
      }
    }

    public bool? Account {
      get {
        return this.account;
      }
      set {
        this.account = value;
        this.SetModified();
      }
    }

    public SqlLiteral AccountId {
      get {
        return this.accountId;
      }
      set {
        this.accountId = value;
        this.SetModified();
      }
    }

    public SqlLiteral NamespaceName {
      get {
        return this.namespaceName;
      }
      set {
        // With an origin, null is allowed and means "keep the origin's namespace name"; without
        // one, null would leave a required child missing.
        if (this.Origin == null && value == null) {
          throw new ArgumentNullException(nameof(value), "NamespaceName value can't be null.");
        }
        this.namespaceName = value;
        this.SetModified();
      }
    }

    /// <summary>
    /// With an origin, the node is built through Copy, so unchanged children are shared and the
    /// copy is tracked.
    /// </summary>
    protected override RSFromDatashareAttribute BuildImpl() {
      if ((this.Origin != null)) {
        // accountId is always passed as a non-null nullable, so the copy takes the builder's
        // account id rather than keeping the origin's.
        return this.Origin.Copy(this.name.GetValue(), this.@with, this.permissions, this.account, (Option<SqlLiteral>)this.accountId, this.namespaceName, this.CopyTrackerToken);
      }
      // Without an origin, a missing required member makes RSEmit throw, and the exception is
      // turned into one that names the missing builder member.
      try {
        return RSEmit.Instance.FromDatashareAttribute(this.name.GetValue(), this.namespaceName, this.@with, this.permissions, this.account, this.accountId, this.Comments);
      }
      catch (ArgumentNullException ex) {
        throw this.GetMissingMemberException(ex);
      }
    }
  }
}


}
