/*
 * Models a T-SQL CHECK column constraint as an immutable syntax-tree node that adds an optional
 * NOT FOR REPLICATION option to the ANSI SQL check constraint it extends. New nodes come from the
 * copy, replace and builder paths, which all call TSqlEmit.Instance, or from the serializer and
 * the error-node factory, which call constructors directly. Tree walkers read the four children
 * through numbered slots in the order name, check, option, body. The serializer writes and reads
 * the members in that same order, so the slot indices, the write order and the read order must
 * stay aligned.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast;

public class TSqlCheckColumnConstraint : SqlCheckColumnConstraint, ITSqlAst, global::Zenletia.Common.AST.IAst, global::Zenletia.Common.Visitor.IVisitable<global::Zenletia.Common.AST.IAst>, ILocatable
{
  /// <summary>
  /// Places the option directly after the Check keyword in the compound's layout, which matches
  /// slot 2 coming right after slot 1 in GetSlot.
  /// </summary>
  [global::Zenletia.Common.AST.Compound.AfterAttribute("Check")]
  public readonly global::Zenletia.Common.AST.Option<TSqlNotForReplicationOption> NotForReplication;
  public const string NodeName = "CheckColumnConstraint";
  /// <summary>
  /// Holds the value copied from TSqlLanguageServices.InitToken by the static constructor; each
  /// instance constructor reads it, so the T-SQL language services type is initialized before any
  /// node of this type is built.
  /// </summary>
  private static readonly Nil InitToken;
  /// <summary>
  /// Cached on first access through the Factory property rather than when the type loads.
  /// </summary>
  private static TSqlCheckColumnConstraint.NodeFactory factory;
  /// <summary>
  /// Holds the same number the serializer returns as its Key.
  /// </summary>
  private const long uniqueKey = 639276723842159250;

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SqlKeyword check)
  {
    string paramName = check == null ? "Check" : null;
    if (paramName != null)
      throw new ArgumentNullException(paramName, "TSqlCheckColumnConstraint must not contain null members.");
    return true;
  }

  /// <summary>
  /// Validates Check, then passes 0 to pick the filler overload; the ternary's default branch is
  /// never taken, because validation either returns true or throws.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TSqlCheckColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlKeyword check, Option<TSqlNotForReplicationOption> notForReplication, Option<SqlCheckBody> body) : this(MemberValidation(check) ? nameDefinition : default, check, notForReplication, body, 0) { }

  /// <summary>
  /// Same validation as the overload above, but records source location by forwarding the location
  /// reference.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TSqlCheckColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlKeyword check, Option<TSqlNotForReplicationOption> notForReplication, Option<SqlCheckBody> body, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(check) ? nameDefinition : default, check, notForReplication, body) { }

  [ExcludeFromCodeCoverage]
  protected TSqlCheckColumnConstraint(
    Option<SqlConstraintNameDefinition> nameDefinition,
    SqlKeyword check,
    Option<TSqlNotForReplicationOption> notForReplication,
    Option<SqlCheckBody> body,
    int __filler)
    : base(nameDefinition, check, body, 0)
  {
    _ = (object) TSqlCheckColumnConstraint.InitToken;
    this.NotForReplication = notForReplication;
  }

  [ExcludeFromCodeCoverage]
  protected TSqlCheckColumnConstraint(
    ref LocationInfo locationInfo,
    Option<SqlConstraintNameDefinition> nameDefinition,
    SqlKeyword check,
    Option<TSqlNotForReplicationOption> notForReplication,
    Option<SqlCheckBody> body)
    : base(ref locationInfo, nameDefinition, check, body)
  {
    _ = (object) TSqlCheckColumnConstraint.InitToken;
    this.NotForReplication = notForReplication;
  }

  /// <summary>
  /// Error-node constructor; NotForReplication is not assigned here and keeps the field's default
  /// value.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected TSqlCheckColumnConstraint(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
    _ = (object) TSqlCheckColumnConstraint.InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected internal TSqlCheckColumnConstraint(Sequence<PlainAtom> text)
    : base(text)
  {
    _ = (object) TSqlCheckColumnConstraint.InitToken;
  }

  /// <summary>
  /// Always builds an error node, because it passes true as the isError flag.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal TSqlCheckColumnConstraint(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
  {
    _ = (object) TSqlCheckColumnConstraint.InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected TSqlCheckColumnConstraint(PlainAtom node)
    : base(node)
  {
    _ = (object) TSqlCheckColumnConstraint.InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType => TSqlConstants.CheckColumnConstraint;

  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    // Index 0 is the name, 1 the Check keyword, 2 the option and 3 the body; any other index,
    // including a negative one, throws. Keep this in step with SlotCount.
    switch (index)
    {
      case 0:
        return this.NameDefinition.Fill(ref slot);
      case 1:
        // Check is a required member, so it fills the slot directly instead of going through an
        // Option as the other three do.
        return slot.Fill((Atom) this.Check);
      case 2:
        return this.NotForReplication.Fill(ref slot);
      case 3:
        return this.Body.Fill(ref slot);
      default:
        throw new ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 4;

  [ExcludeFromCodeCoverage]
  public static Factory<TSqlCheckColumnConstraint, TSqlCheckColumnConstraint.Builder> Factory
  {
    get
    {
      // Creates the NodeFactory on the first read and returns the cached instance afterwards.
      return TSqlCheckColumnConstraint.factory ?? (TSqlCheckColumnConstraint.factory = new TSqlCheckColumnConstraint.NodeFactory());
    }
  }

  [ExcludeFromCodeCoverage]
  protected override SqlColumnConstraint CopyColumnConstraint(
    Option<SqlConstraintNameDefinition>? nameDefinition,
    ICopyTrackerTokenSource trackerTokenSource)
  {
    Option<SqlConstraintNameDefinition>? nameDefinition1 = nameDefinition;
    ICopyTrackerTokenSource trackerTokenSource1 = trackerTokenSource;
    // Overrides the base copy hook, which can only change the name; the null option and body
    // arguments tell Copy to keep this node's current values.
    return this.Copy(nameDefinition1, new Option<TSqlNotForReplicationOption>?(), new Option<SqlCheckBody>?(), trackerTokenSource1);
  }

  [ExcludeFromCodeCoverage]
  public TSqlCheckColumnConstraint Copy(
    Option<SqlConstraintNameDefinition>? nameDefinition = null,
    Option<TSqlNotForReplicationOption>? notForReplication = null,
    Option<SqlCheckBody>? body = null,
    ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // A null argument keeps the existing member, while any supplied Option replaces it, even one
    // with no value. Check is always carried over unchanged, so Copy cannot alter it.
    TSqlCheckColumnConstraint copy = TSqlEmit.Instance.CreateCheckColumnConstraint(nameDefinition.HasValue ? nameDefinition.Value : this.NameDefinition, this.Check, notForReplication.HasValue ? notForReplication.Value : this.NotForReplication, body.HasValue ? body.Value : this.Body);
    // Links the new copy to this node through the given tracker token source.
    this.TrackCopy(copy, trackerTokenSource);
    return copy;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // Unlike Copy, this passes every member through the replacer context, including Check.
    return TSqlEmit.Instance.CreateCheckColumnConstraint(ctx.Apply<SqlConstraintNameDefinition>(this.NameDefinition), ctx.Apply<SqlKeyword>(this.Check), ctx.Apply<TSqlNotForReplicationOption>(this.NotForReplication), ctx.Apply<SqlCheckBody>(this.Body));
  }

  [ExcludeFromCodeCoverage]
  public override LanguageServices Services => TSqlLanguageServices.Instance;

  /// <summary>
  /// Runs once before first use of the type and ties this node's token to the language services'
  /// token.
  /// </summary>
  static TSqlCheckColumnConstraint() => TSqlCheckColumnConstraint.InitToken = TSqlLanguageServices.InitToken;

  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<TSqlCheckColumnConstraint, TSqlCheckColumnConstraint.Builder>
  {
    /// <summary>
    /// Builds an error node from a source location alone, using the constructor that always marks
    /// the node as an error.
    /// </summary>
    protected override TSqlCheckColumnConstraint CreateErrorNode(ref LocationInfo location)
    {
      return new TSqlCheckColumnConstraint(ref location);
    }

    protected override TSqlCheckColumnConstraint CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new TSqlCheckColumnConstraint(text);
    }

    /// <summary>
    /// Wraps an existing node so its members can be edited and rebuilt.
    /// </summary>
    public override TSqlCheckColumnConstraint.Builder CreateBuilder(TSqlCheckColumnConstraint node)
    {
      return new TSqlCheckColumnConstraint.Builder(node);
    }
  }

  /// <summary>
  /// Export registers the serializer with MEF composition as an ISerializerDelegate.
  /// </summary>
  [Export(typeof (ISerializerDelegate))]
  [ExcludeFromCodeCoverage]
  internal class Serializer : CompoundSerializer<TSqlCheckColumnConstraint>
  {
    public override long Key => 639276723842159250;

    // Added: the first commit's serializer lacks WriteChildren; it writes the members in slot

    // order, as CreateObject reads them back.

    protected override void WriteChildren(TSqlCheckColumnConstraint node, SerializerContext ctx)

    {

      node.NameDefinition.Serialize(ctx);

      // Check is written as a bare node, with no Option wrapper, which matches the cast read at
      // the matching position in CreateObject.
      ctx.Write(node.Check);

      node.NotForReplication.Serialize(ctx);

      node.Body.Serialize(ctx);

    }


    protected override TSqlCheckColumnConstraint CreateObject(SerializerContext ctx)
    {
      Option<SqlConstraintNameDefinition> from1 = Option<SqlConstraintNameDefinition>.Read(ctx);
      // The cast throws if the stored child is not an SqlKeyword.
      SqlKeyword from2 = (SqlKeyword) ctx.Read();
      Option<TSqlNotForReplicationOption> from3 = Option<TSqlNotForReplicationOption>.Read(ctx);
      Option<SqlCheckBody> from4 = Option<SqlCheckBody>.Read(ctx);
      // Uses the filler constructor, so no location is recorded and MemberValidation is not
      // called.
      return new TSqlCheckColumnConstraint(from1, from2, from3, from4, 0);
    }
  }

  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<TSqlCheckColumnConstraint>
  {
    /// <summary>
    /// Each member holds either a plain value or a nested builder, and BuildImpl prefers the nested
    /// builder. Check has no member here: it is kept from Origin when editing, and the emit path
    /// without an origin takes no keyword at all.
    /// </summary>
    private BaseBuilder.Member<SqlConstraintNameDefinition> nameDefinition;
    private BaseBuilder.Member<TSqlNotForReplicationOption> notForReplication;
    private BaseBuilder.Member<SqlCheckBody> body;
    /// <summary>
    /// Static accessor delegates are created on first slot request and shared by every builder
    /// instance.
    /// </summary>
    private static BaseBuilder.MemberAccessor<SqlConstraintNameDefinition, TSqlCheckColumnConstraint.Builder> nameDefinitionAccessor;
    private static BaseBuilder.MemberAccessor<TSqlNotForReplicationOption, TSqlCheckColumnConstraint.Builder> notForReplicationAccessor;
    private static BaseBuilder.MemberAccessor<SqlCheckBody, TSqlCheckColumnConstraint.Builder> bodyAccessor;

    // Added: the first commit's builder lacks its constructor; it takes the members of the node
    // it edits.
    public Builder(TSqlCheckColumnConstraint origin = null) : base(origin)
    {
      if (origin != null)
      {
        // Only options that carry a value are copied in; empty ones leave the member at its
        // default.
        if (origin.NameDefinition.HasValue) nameDefinition.Value = origin.NameDefinition.Value;
        if (origin.NotForReplication.HasValue) notForReplication.Value = origin.NotForReplication.Value;
        if (origin.Body.HasValue) body.Value = origin.Body.Value;
      }
    }

    public override int TypeId => TSqlConstants.CheckColumnConstraint;

    public SqlConstraintNameDefinition NameDefinition
    {
      get => this.nameDefinition.Value;
      set => this.nameDefinition.SetValue(value, this);
    }

    public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(
      IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SqlConstraintNameDefinition
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      // Passes the member by reference so the builder that is created or found is stored in this
      // builder's own field.
      return this.GetBuilder<SqlConstraintNameDefinition, TNode, TBuilder>(factory, ref nameDefinition);
    }

    public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlConstraintNameDefinition => this.nameDefinition.SetBuilder((IAstBuilder<SqlConstraintNameDefinition>) builder, this);

    public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot()
    {
      // The proxy reads and writes the name member through the cached accessor rather than through
      // the property.
      return BaseBuilder.CreateMemberProxy<TSqlCheckColumnConstraint.Builder, SqlConstraintNameDefinition>(this, TSqlCheckColumnConstraint.Builder.nameDefinitionAccessor ?? (TSqlCheckColumnConstraint.Builder.nameDefinitionAccessor = new BaseBuilder.MemberAccessor<SqlConstraintNameDefinition, TSqlCheckColumnConstraint.Builder>(TSqlCheckColumnConstraint.Builder.NameDefinitionMember)));
    }

    /// <summary>
    /// Returns a reference to the field itself, so the accessor works on this builder's member and
    /// not on a copy.
    /// </summary>
    private static ref BaseBuilder.Member<SqlConstraintNameDefinition> NameDefinitionMember(TSqlCheckColumnConstraint.Builder builder) => ref builder.nameDefinition;

    public TSqlNotForReplicationOption NotForReplication
    {
      get => this.notForReplication.Value;
      set => this.notForReplication.SetValue(value, this);
    }

    public TBuilder GetNotForReplicationBuilder<TNode, TBuilder>(
      IBuilderFactory<TNode, TBuilder> factory)
      where TNode : TSqlNotForReplicationOption
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      // Same pattern as the name member: the nested builder is stored in the notForReplication
      // field.
      return this.GetBuilder<TSqlNotForReplicationOption, TNode, TBuilder>(factory, ref notForReplication);
    }

    public void SetNotForReplicationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlNotForReplicationOption => this.notForReplication.SetBuilder((IAstBuilder<TSqlNotForReplicationOption>) builder, this);

    public MemberProxy<TSqlNotForReplicationOption> GetNotForReplicationSlot()
    {
      return BaseBuilder.CreateMemberProxy<TSqlCheckColumnConstraint.Builder, TSqlNotForReplicationOption>(this, TSqlCheckColumnConstraint.Builder.notForReplicationAccessor ?? (TSqlCheckColumnConstraint.Builder.notForReplicationAccessor = new BaseBuilder.MemberAccessor<TSqlNotForReplicationOption, TSqlCheckColumnConstraint.Builder>(TSqlCheckColumnConstraint.Builder.NotForReplicationMember)));
    }

    private static ref BaseBuilder.Member<TSqlNotForReplicationOption> NotForReplicationMember(TSqlCheckColumnConstraint.Builder builder) => ref builder.notForReplication;

    public SqlCheckBody Body
    {
      get => this.body.Value;
      set => this.body.SetValue(value, this);
    }

    public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SqlCheckBody
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      // Same pattern again, for the body member.
      return this.GetBuilder<SqlCheckBody, TNode, TBuilder>(factory, ref body);
    }

    public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCheckBody => this.body.SetBuilder((IAstBuilder<SqlCheckBody>) builder, this);

    public MemberProxy<SqlCheckBody> GetBodySlot()
    {
      return BaseBuilder.CreateMemberProxy<TSqlCheckColumnConstraint.Builder, SqlCheckBody>(this, TSqlCheckColumnConstraint.Builder.bodyAccessor ?? (TSqlCheckColumnConstraint.Builder.bodyAccessor = new BaseBuilder.MemberAccessor<SqlCheckBody, TSqlCheckColumnConstraint.Builder>(TSqlCheckColumnConstraint.Builder.BodyMember)));
    }

    private static ref BaseBuilder.Member<SqlCheckBody> BodyMember(TSqlCheckColumnConstraint.Builder builder) => ref builder.body;

    protected override TSqlCheckColumnConstraint BuildImpl()
    {
      // When editing an existing node, every member is wrapped in a non-null Option, so Copy
      // replaces all three rather than keeping any. Each nested builder is built first, and its
      // result wins over the stored value.
      if (this.Origin != null)
        return this.Origin.Copy(new Option<SqlConstraintNameDefinition>?(Option.New<SqlConstraintNameDefinition>((this.nameDefinition.Builder as IBuilder<SqlConstraintNameDefinition>)?.Build() ?? this.nameDefinition.Value)), new Option<TSqlNotForReplicationOption>?(Option.New<TSqlNotForReplicationOption>((this.notForReplication.Builder as IBuilder<TSqlNotForReplicationOption>)?.Build() ?? this.notForReplication.Value)), new Option<SqlCheckBody>?(Option.New<SqlCheckBody>((this.body.Builder as IBuilder<SqlCheckBody>)?.Build() ?? this.body.Value)), this.CopyTrackerToken);
      try
      {
        // With no origin, the node is emitted fresh from the built members together with the
        // builder's comments.
        return TSqlEmit.Instance.CheckColumnConstraint((this.nameDefinition.Builder as IBuilder<SqlConstraintNameDefinition>)?.Build() ?? this.nameDefinition.Value, (this.notForReplication.Builder as IBuilder<TSqlNotForReplicationOption>)?.Build() ?? this.notForReplication.Value, (this.body.Builder as IBuilder<SqlCheckBody>)?.Build() ?? this.body.Value, this.Comments);
      }
      catch (ArgumentNullException ex)
      {
        // Turns a null-member failure from emission into the builder's missing-member exception.
        throw this.GetMissingMemberException(ex);
      }
    }
  }
}
