/*
 * Holds one immutable syntax node for an ALTER ZONE statement, made of the ALTER and ZONE
 * keywords, the zone name and an optional action. The internal constructors check that the
 * keywords and name are not null before protected constructors assign them; the other constructors
 * build error nodes from a location or raw text. Children are exposed through slots 0 to 3, in the
 * same order the nested Serializer writes and reads them. The explicit static constructor copies
 * TdLanguageServices.InitToken, so that class is touched before the first node exists; each
 * constructor then reads the field and discards the value. Copy, Replace and the Builder produce
 * new nodes through TdEmit instead of changing fields.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// An alter statement that contains the action and the zone name
/// </summary>
public class TdAlterZone : SqlAlterStatement, IT12DataAst
{
    /// <summary>
    /// Reports this node to kind-based consumers as an AlterZone element.
    /// </summary>
    public override ElementKind GetElementKind()
    {
        return ElementKind.AlterZone;
    }
        
    /// <summary>
    /// Validation runs inside the chained argument, so it completes before any field is assigned.
    /// It either throws or passes alter through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAlterZone(SqlKeyword alter, SqlKeyword zone, SqlName name, Option<TdAlterZoneAction> alterAction)
      : this(MemberValidation(alter, zone, name) ? alter : null, zone, name, alterAction, 0)
    {
    }

    /// <summary>
    /// Members are tested in the order Alter, Zone, Name, and only the first null one is named.
    /// AlterAction is not checked, because its absence is carried by the Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword alter, SqlKeyword zone, SqlName name)
    {
      var memberThatFailsValidation = 
           alter is null ? nameof(Alter)
        :  zone is null ? nameof(Zone)
        :  name is null ? nameof(Name)
        : null;
      return 
        memberThatFailsValidation != null 
          ? throw new ArgumentNullException(memberThatFailsValidation, "TdAlterZone must not contain null members.") 
          : true;
    }

    /// <summary>
    /// The int parameter only tells this overload apart from the validating one, and it performs no
    /// null checks. The serializer calls it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdAlterZone(SqlKeyword alter, SqlKeyword zone, SqlName name, Option<TdAlterZoneAction> alterAction, int __filler)
      : base(0)
    {
      // The value is discarded; the read only touches the static field that the static constructor
      // set.
      _ = InitToken;
      this.Alter = alter;
      this.Zone = zone;
      this.Name = name;
      this.AlterAction = alterAction;
    }

    /// <summary>
    /// Same validation as the first constructor, but keeps the given source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdAlterZone(SqlKeyword alter, SqlKeyword zone, SqlName name, Option<TdAlterZoneAction> alterAction, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(alter, zone, name) ? alter : null, zone, name, alterAction)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdAlterZone(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword zone, SqlName name, Option<TdAlterZoneAction> alterAction) 
      : base(ref locationInfo, isError: false)
    {
      _ = InitToken;
      this.Alter = alter;
      this.Zone = zone;
      this.Name = name;
      this.AlterAction = alterAction;
    }

    [ExcludeFromCodeCoverage]
    protected TdAlterZone(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }
        
    [ExcludeFromCodeCoverage]
    protected internal TdAlterZone(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Makes an error node with every member left unset. NodeFactory uses it for location-based
    /// errors.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdAlterZone(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected TdAlterZone(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    /// <summary>AlterZone</summary>
    public const string NodeName = "AlterZone";

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.AlterZone;

    /// <summary>
    /// Slots run 0 Alter, 1 Zone, 2 Name, 3 AlterAction, which must stay in step with SlotCount 4.
    /// The Option fills its own slot, and any index from 4 up throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      return index switch
      {
        0 => slot.Fill(this.Alter),
        1 => slot.Fill(this.Zone),
        2 => slot.Fill(this.Name),
        3 => this.AlterAction.Fill(ref slot),
        _ => throw new ArgumentException("Index out of bounds"),
      };
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    /// <summary>AlterZone</summary>
    public readonly SqlKeyword Alter;

    /// <summary>AlterZone</summary>
    public readonly SqlKeyword Zone;

    /// <summary>AlterZone</summary>
    public readonly SqlName Name;

    /// <summary>AlterZone</summary>
    public readonly Option<TdAlterZoneAction> AlterAction;

    /// <summary>
    /// Assigned only in the static constructor.
    /// </summary>
    private static readonly Nil InitToken;
    private static NodeFactory? factory;

    /// <summary>AlterZone</summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdAlterZone, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>AlterZone</summary>
    [ExcludeFromCodeCoverage]
    public TdAlterZone Copy(
        SqlName? name = default,
        Option<TdAlterZoneAction>? alterAction = default,
        ICopyTrackerTokenSource? trackerTokenSource = default)
    {
      // Alter and Zone are always reused, and a null name keeps the current Name. The action
      // argument is a nullable Option: null keeps the current action, while any supplied Option
      // replaces it. For example, passing an empty Option removes the action.
      var result = TdEmit.Instance.CreateAlterZone(
          this.Alter,
          this.Zone,
          name ?? this.Name,
          alterAction.HasValue ? alterAction.Value : this.AlterAction);

      // Links the new node to this one through the optional tracker token source.
      this.TrackCopy(result, trackerTokenSource);

      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) 
    {
      // Passes every child, including the optional action, through the context so that
      // replacements reach nested nodes.
      return TdEmit.Instance.CreateAlterZone(
          ctx.Apply(this.Alter),
          ctx.Apply(this.Zone),
          ctx.Apply(this.Name),
          ctx.Apply(this.AlterAction));
    }

    /// <summary>
    /// Routes language-specific services for this node to TdLanguageServices.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    /// <summary>
    /// Returned by Serializer.Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723623929816L;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdAlterZone>
    {
      public override long Key => TdAlterZone.uniqueKey;

      protected override void WriteChildren(TdAlterZone node, SerializerContext ctx)
      {
              ctx.Write(node.Alter);
      ctx.Write(node.Zone);
      ctx.Write(node.Name);
      node.AlterAction.Serialize(ctx);
      }

      protected override TdAlterZone CreateObject(SerializerContext ctx)
      {
              // Reads children in exactly the order WriteChildren wrote them, through the
              // unvalidated filler overload.
              return new((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<TdAlterZoneAction>.Read(ctx), 0);
      }
    }

    /// <summary>
    /// Being explicit, this static constructor runs before the first instance is created or a
    /// static member is used.
    /// </summary>
    static TdAlterZone()
    {
      InitToken = TdLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdAlterZone, Builder>
    {
      protected override TdAlterZone CreateErrorNode(ref LocationInfo location)
      {
        return new TdAlterZone(ref location);
      }

      protected override TdAlterZone CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdAlterZone(text);
      }

      public override Builder CreateBuilder(TdAlterZone node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdAlterZone>
    {
      /// <summary>
      /// Name is always taken from the origin. The action is copied only when present; otherwise
      /// its member stays unset.
      /// </summary>
      public Builder(TdAlterZone? origin = default)
          : base(origin)
      {
              if(origin != null){
              this.name.Value = origin.Name;
              if (origin.AlterAction.HasValue){
                  this.alterAction.Value = origin.AlterAction.Value;
              }
              }
          }

      public override int TypeId => TdConstants.AlterZone;

      private Member<SqlName> name;
      public SqlName Name
      {
        get => this.name.Value;
        set
        {
          if (value is null)
            throw new ArgumentNullException(nameof(value), "Name value can't be null.");

          this.name.SetValue(value, this);
        }
      }

      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.GetBuilder(factory, ref this.name);
      }

      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlName
      {
        this.name.SetBuilder(builder, this);
      }

      public MemberProxy<SqlName> GetNameSlot()
      {
        return CreateMemberProxy(this, static (Builder builder) => ref builder.name);
      }

      private Member<TdAlterZoneAction> alterAction;
      /// <summary>
      /// Unlike Name, null is accepted here, because the action is optional.
      /// </summary>
      public TdAlterZoneAction? AlterAction
      {
        get => this.alterAction.Value;
        set => this.alterAction.SetValue(value, this);
      }

      public TBuilder GetAlterActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TdAlterZoneAction
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.GetBuilder(factory, ref this.alterAction);
      }

      public void SetAlterActionBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TdAlterZoneAction
      {
        this.alterAction.SetBuilder(builder, this);
      }

      public MemberProxy<TdAlterZoneAction> GetAlterActionSlot()
      {
        return CreateMemberProxy(this, static (Builder builder) => ref builder.alterAction);
      }

      /// <summary>
      /// A nested action builder, if one was set, takes priority over the stored action value.
      /// </summary>
      protected override TdAlterZone BuildImpl()
      {
        if (this.Origin is not null)
        {
          // The Option.New result makes the nullable argument non-null, so Copy always replaces
          // the origin's action with what the builder holds.
          return this.Origin.Copy(
            this.name.GetValue(),
            Option.New(((IBuilder<TdAlterZoneAction>?) this.alterAction.Builder)?.Build() ?? this.alterAction.Value),
            this.CopyTrackerToken);
        }
        else
        {
          try
          {
            // Without an origin, a null action simply means no action. A missing name raises
            // ArgumentNullException, which the catch turns into the builder's missing-member
            // exception.
            return TdEmit.Instance.AlterZone(
                this.name.GetValue(),
                 ((IBuilder<TdAlterZoneAction>?) this.alterAction.Builder)?.Build() ?? this.alterAction.Value,
                this.Comments);
          }
          catch (ArgumentNullException e)
          {
            throw this.GetMissingMemberException(e);
          }
        }
      }
    }
  }
