/*
 * Models a column constraint that wraps a SET USING clause node together with an optional
 * constraint name held by the base constraint type. The validating constructors check only that
 * UsingClause is not null, doing so inside their argument lists, and then delegate to unvalidated
 * overloads that the serializer also uses. Slot access, Replace and serialization all handle the
 * name definition first and the using clause second. Copy treats a null argument as "keep the
 * current value", and both the CopyColumnConstraint override and the Builder go through it when an
 * origin node exists.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
  public class VtSetUsingColumnConstraint : SqlColumnConstraint
  {
    /// <summary>
    /// A required child: the validating constructors and the builder setter reject null.
    /// </summary>
    public readonly VtSetUsingClause UsingClause;

    public const string NodeName = "SetUsingColumnConstraint";
    static readonly Nil InitToken = VtLanguageServices.InitToken;
    static NodeFactory factory = null;
    /// <summary>
    /// Returned as the Serializer's Key to tag this node type in serialized output.
    /// </summary>
    private const long uniqueKey = 639276723730582403L;

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(VtSetUsingClause usingClause)
    {
      // UsingClause is the only checked member; the name definition is optional and may be absent.
      string paramName = usingClause == null ? "UsingClause" : null;
      if (paramName != null) {
        throw new ArgumentNullException(paramName, "VtSetUsingColumnConstraint must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// MemberValidation either throws or returns true, so the default branch is never taken and
    /// nameDefinition passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal VtSetUsingColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, VtSetUsingClause usingClause) : this(MemberValidation(usingClause) ? nameDefinition : default, usingClause, 0) { }

    [ExcludeFromCodeCoverage]
    internal VtSetUsingColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, VtSetUsingClause usingClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(usingClause) ? nameDefinition : default, usingClause) { }

    /// <summary>
    /// Unvalidated overload reached after validation and by the serializer; the int parameter only
    /// separates its signature.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtSetUsingColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, VtSetUsingClause usingClause, int __filler)
      : base(nameDefinition, 0)
    {
      _ = InitToken;
      UsingClause = usingClause;
    }

    [ExcludeFromCodeCoverage]
    protected VtSetUsingColumnConstraint(ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> nameDefinition, VtSetUsingClause usingClause)
      : base(ref locationInfo, nameDefinition)
    {
      _ = InitToken;
      UsingClause = usingClause;
    }

    /// <summary>
    /// The error-node constructors leave UsingClause null, and the location-only overload always
    /// marks the node as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtSetUsingColumnConstraint(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { _ = InitToken; }

    [ExcludeFromCodeCoverage]
    protected internal VtSetUsingColumnConstraint(Sequence<PlainAtom> text)
      : base(text) { _ = InitToken; }

    [ExcludeFromCodeCoverage]
    protected internal VtSetUsingColumnConstraint(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { _ = InitToken; }

    [ExcludeFromCodeCoverage]
    protected VtSetUsingColumnConstraint(PlainAtom node)
      : base(node) { _ = InitToken; }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return VtConstants.SetUsingColumnConstraint; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is the optional name definition and index 1 is the using clause, matching
      // SlotCount of 2; any other index throws.
      if (index == 0) {
        Option<SqlConstraintNameDefinition> local = NameDefinition;
        return local.Fill(ref slot);
      }
      if (index == 1) {
        return slot.Fill(UsingClause);
      }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    [ExcludeFromCodeCoverage]
    public static Factory<VtSetUsingColumnConstraint, Builder> Factory {
      // Created on first access and cached in the static field.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<VtSetUsingColumnConstraint, Builder>
    {
      protected override VtSetUsingColumnConstraint CreateErrorNode(ref LocationInfo location) { return new VtSetUsingColumnConstraint(ref location); }
      protected override VtSetUsingColumnConstraint CreateErrorNode(Sequence<PlainAtom> text) { return new VtSetUsingColumnConstraint(text); }
      public override Builder CreateBuilder(VtSetUsingColumnConstraint node) { return new Builder(node); }
    }

    [ExcludeFromCodeCoverage]
    protected override SqlColumnConstraint CopyColumnConstraint(
      Option<SqlConstraintNameDefinition>? nameDefinition,
      ICopyTrackerTokenSource trackerTokenSource)
    {
      // Passing null for usingClause keeps the current clause, so only the name definition can
      // change through this override.
      return Copy(nameDefinition, null, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public VtSetUsingColumnConstraint Copy(Option<SqlConstraintNameDefinition>? nameDefinition = null, VtSetUsingClause usingClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The nullable Option separates keeping from replacing: null keeps NameDefinition, while a
      // present Option replaces it, even an empty one; for example, passing an empty Option gives
      // a copy with no name.
      var node = VtEmit.Instance.CreateSetUsingColumnConstraint(nameDefinition.HasValue ? nameDefinition.Value : NameDefinition, usingClause ?? UsingClause);
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // The name definition and the clause pass through the replacer context in slot order before
      // a new node is emitted.
      return VtEmit.Instance.CreateSetUsingColumnConstraint(
        ctx.Apply(NameDefinition),
        ctx.Apply(UsingClause));
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<VtSetUsingColumnConstraint>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(VtSetUsingColumnConstraint node, SerializerContext ctx)
      {
        // The option serializes itself, so an absent name survives a round trip; this order must
        // match CreateObject.
        node.NameDefinition.Serialize(ctx);
        ctx.Write(node.UsingClause);
      }

      protected override VtSetUsingColumnConstraint CreateObject(SerializerContext ctx)
      {
        // Reads the name definition and then the clause, in write order, and uses the unvalidated
        // constructor.
        return new VtSetUsingColumnConstraint(Option<SqlConstraintNameDefinition>.Read(ctx), (VtSetUsingClause)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return VtLanguageServices.Instance; } }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<VtSetUsingColumnConstraint>
    {
      public Builder(VtSetUsingColumnConstraint origin = null)
        : base(origin)
      {
        // The name is copied only when present, while the required clause is always copied.
        if (origin != null) {
          var opt0 = origin.NameDefinition;
          if (opt0.HasValue) { this.nameDefinition.Value = opt0.Value; }
          this.usingClause.Value = origin.UsingClause;
        }
      }

      public override int TypeId { get { return VtConstants.SetUsingColumnConstraint; } }
      private BaseBuilder.Member<SqlConstraintNameDefinition> nameDefinition;

      public SqlConstraintNameDefinition NameDefinition {
        get { return nameDefinition.Value; }
        // Unlike UsingClause, null is accepted here because the name is optional.
        set { this.nameDefinition.SetValue(value, this); }
      }


      /// <summary>
      /// Hands out a typed nested builder bound to the nameDefinition member; BuildImpl builds it
      /// in preference to any directly set name.
      /// </summary>
      public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlConstraintNameDefinition
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlConstraintNameDefinition, TNode, TBuilder>(factory, ref this.nameDefinition);
      }

      public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : SqlConstraintNameDefinition
      {
        this.nameDefinition.SetBuilder(builder, this);
      }

      public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot()
      {
        return CreateMemberProxy<Builder, SqlConstraintNameDefinition>(this, (Builder builder) => ref builder.nameDefinition);
      }
      private BaseBuilder.Member<VtSetUsingClause> usingClause;

      public VtSetUsingClause UsingClause {
        get { return usingClause.Value; }
        // Null is rejected, keeping the required clause non-null once set.
        set { this.usingClause.SetValue(value ?? throw new ArgumentNullException(nameof(value),"UsingClause value can\'t be null."), this); }
      }

      public TBuilder GetUsingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : VtSetUsingClause
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<VtSetUsingClause, TNode, TBuilder>(factory, ref this.usingClause);
      }

      public void SetUsingClauseBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : VtSetUsingClause
      {
        this.usingClause.SetBuilder(builder, this);
      }

      public MemberProxy<VtSetUsingClause> GetUsingClauseSlot()
      {
        // The ref-returning lambda lets the proxy read and write the builder's usingClause member
        // in place.
        return CreateMemberProxy<Builder, VtSetUsingClause>(this, (Builder builder) => ref builder.usingClause);
      }
      protected override VtSetUsingColumnConstraint BuildImpl()
      {
        // With an origin, the name is always wrapped in a present Option, so the copy takes the
        // builder's name state rather than keeping the origin's, and a nested name builder wins
        // over a directly set value.
        if (Origin != null) {
          return Origin.Copy(
            Option.New<SqlConstraintNameDefinition>(this.nameDefinition.Builder?.Build() ?? nameDefinition.Value),
            usingClause.GetValue(),
            CopyTrackerToken);
        }
        try {
          // Without an origin, a nested name builder, if there is one, is built first in
          // preference to the stored value; any ArgumentNullException is rethrown as the builder's
          // missing-member exception.
          return VtEmit.Instance.SetUsingColumnConstraint(
            usingClause.GetValue(),
            this.nameDefinition.Builder?.Build() ?? nameDefinition.Value
           );
        } catch (ArgumentNullException ane) {
          throw GetMissingMemberException(ane); }
      }
    }
  }
}
