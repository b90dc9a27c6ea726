/*
 * Represents the iteration variable declarator of a PL/SQL loop as an immutable syntax node: a
 * required identifier followed by an optional MUTABLE/IMMUTABLE keyword and an optional
 * constrained type. Nodes are made through the emit entry point constructors, which reject a null
 * identifier, or through the error constructors used by the nested factory. The nested Builder
 * holds editable copies of the three children. It turns them back into a node either by copying
 * its origin node or by calling the emitter. The nested Serializer writes and reads the children
 * in slot order.
 */
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
  /// <summary>
  /// <pl_iterand_declarator> ::=
  ///   <pls_identifier> [ MUTABLE | IMMUTABLE ] [ <constrained_type> ]
  /// </summary>
  /// <remarks>
  /// SLOT COUNT: 3
  /// </remarks>
  public class OraPlIterandDeclarator : OraCompound
  {
    /// <summary>
    /// Always set on a non-error node built through the validating constructors; the two optional
    /// parts use Option so that a missing keyword or type is kept apart from a present one.
    /// </summary>
    public readonly SqlName PlsIdentifier;
    public readonly Option<OraMutableImmutableKeyword> Keyword;
    public readonly Option<SqlDataType> ConstrainedType;

    public const string NodeName = "PlIterandDeclarator";

    #region Emit entry points

    /// <summary>
    /// Validation runs inside the constructor initializer so that a null identifier throws before
    /// any base constructor work; the null branch of the conditional is never reached, because
    /// MemberValidation either throws or returns true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlIterandDeclarator(SqlName plsIdentifier, Option<OraMutableImmutableKeyword> keyword, Option<SqlDataType> constrainedType)
      : this((MemberValidation(plsIdentifier) ? plsIdentifier : null), keyword, constrainedType, 0)
    {
    }

    /// <summary>
    /// Only the identifier is checked, because the keyword and the constrained type are Option
    /// values and may be empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName plsIdentifier)
    {
      if (plsIdentifier == null)
        throw new ArgumentNullException("PlsIdentifier", "OraPlIterandDeclarator must not contain null members.");

      return true;
    }

    /// <summary>
    /// The unused trailing integer gives this unvalidated constructor a signature distinct from the
    /// internal validating one with the same three node parameters; the serializer calls it
    /// directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlIterandDeclarator(SqlName plsIdentifier, Option<OraMutableImmutableKeyword> keyword, Option<SqlDataType> constrainedType, Int32 __filler)
      : base(0)
    {
      PlsIdentifier = plsIdentifier;
      Keyword = keyword;
      ConstrainedType = constrainedType;
    }

    /// <summary>
    /// Same validation as the first entry point, but the node also records the given source
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlIterandDeclarator(
                              SqlName plsIdentifier,
                              Option<OraMutableImmutableKeyword> keyword,
                              Option<SqlDataType> constrainedType,
                              ref LocationInfo locationInfo)
      : this(ref locationInfo, (MemberValidation(plsIdentifier) ? plsIdentifier : null), keyword, constrainedType)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPlIterandDeclarator(
                              ref LocationInfo locationInfo,
                              SqlName plsIdentifier,
                              Option<OraMutableImmutableKeyword> keyword,
                              Option<SqlDataType> constrainedType)
      : base(ref locationInfo, false)
    {
      PlsIdentifier = plsIdentifier;
      Keyword = keyword;
      ConstrainedType = constrainedType;
    }

    /// <summary>
    /// Builds a node with a location but no children; the flag passed on says whether it is an
    /// error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlIterandDeclarator(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    #endregion
    
    #region General constructors

    [ExcludeFromCodeCoverage]
    protected internal OraPlIterandDeclarator(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// Error node for a known location with no parsed children; used by the factory's
    /// CreateErrorNode.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlIterandDeclarator(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected OraPlIterandDeclarator(PlainAtom node)
      : base(node)
    {
    }

    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return OraConstants.PlIterandDeclarator; }
    }

    /// <summary>
    /// Maps slot index to child in grammar order: 0 is the identifier, 1 the keyword, 2 the
    /// constrained type; any other index throws, which keeps lookups within SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(PlsIdentifier);
        // Option fills the slot itself, so an absent keyword or type still occupies its index.
        case 1: return this.Keyword.Fill(ref slot);
        case 2: return ConstrainedType.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<OraPlIterandDeclarator, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Each argument left null keeps the current child. The Option parameters are nullable so that
    /// null means "keep" while a supplied empty Option clears the part; for example, Copy(keyword:
    /// an empty Option) drops MUTABLE and keeps the identifier and type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlIterandDeclarator Copy(
                              SqlName plsIdentifier = null,
                              Option<OraMutableImmutableKeyword>? keyword = null,
                              Option<SqlDataType>? constrainedType = null,
                              ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = OraEmit.Instance.CreatePlIterandDeclarator(
                    plsIdentifier ?? PlsIdentifier,
                    keyword ?? Keyword,
                    constrainedType ?? ConstrainedType);
      // Links the new node to this one through the tracker token source, if any is given.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Rebuilds the node from the children as the replacer context maps them; unchanged children
    /// pass through Apply.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return OraEmit.Instance.CreatePlIterandDeclarator(
                ctx.Apply<SqlName>(PlsIdentifier),
                ctx.Apply<OraMutableImmutableKeyword>(Keyword),
                ctx.Apply<SqlDataType>(ConstrainedType));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory
          : Factory<OraPlIterandDeclarator, Builder>
    {
      protected override OraPlIterandDeclarator CreateErrorNode(
                                             ref LocationInfo location)
      {
        return new OraPlIterandDeclarator(ref location);
      }

      protected override OraPlIterandDeclarator CreateErrorNode(
                                             Sequence<PlainAtom> text)
      {
        return new OraPlIterandDeclarator(text);
      }

      public override Builder CreateBuilder(OraPlIterandDeclarator node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlIterandDeclarator>
    {
      /// <summary>
      /// With an origin, the builder starts from that node's children; an absent keyword leaves the
      /// keyword field at its default null.
      /// </summary>
      public Builder(OraPlIterandDeclarator origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          plsIdentifier.Value = origin.PlsIdentifier;
          if (origin.Keyword.HasValue)
            keyword = origin.Keyword.Value;
          if (origin.ConstrainedType.HasValue)
            constrainedType.Value = origin.ConstrainedType.Value;
        }
      }

      public override int TypeId
      {
        get { return OraConstants.PlIterandDeclarator; }
      }
      
      private Member<SqlName> plsIdentifier;
      

      public SqlName PlsIdentifier
      {
        get { return plsIdentifier.Value; }
        // Null is rejected here because the identifier is the one required member of the node.
        set
        {
          if (value == null)
            throw new ArgumentNullException(
                    "value",
                    "PlsIdentifier value can't be null.");
          plsIdentifier.SetValue(value, this);
        }
      }

      /// <summary>
      /// Returns a nested builder for the identifier slot, made through the given factory, so the
      /// child can be edited in place.
      /// </summary>
      public TBuilder GetPlsIdentifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:SqlName where TBuilder:BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref plsIdentifier);
      }

      public void SetPlsIdentifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlName
      {
        plsIdentifier.SetBuilder(builder, this);
      }

      /// <summary>
      /// The proxy gets to the backing member by reference, so edits through it change this
      /// builder's state.
      /// </summary>
      public MemberProxy<SqlName> GetPlsIdentifierSlot()
      {
        return CreateMemberProxy(this, (Builder builder) => ref builder.plsIdentifier);
      }
      private OraMutableImmutableKeyword keyword;
      

      public OraMutableImmutableKeyword Keyword
      {
        get { return keyword; }
        // Marks the builder modified, since the keyword is a plain field and has no Member wrapper
        // to record the change.
        set
        {
          keyword = value;
          SetModified();
        }
      }

      private Member<SqlDataType> constrainedType;

      public SqlDataType ConstrainedType
      {
        get { return constrainedType.Value; }
        set
        {
          constrainedType.SetValue(value, this);
        }
      }

      public TBuilder GetConstrainedTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:SqlDataType where TBuilder:BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref constrainedType);
      }

      public void SetConstrainedTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlDataType
      {
        constrainedType.SetBuilder(builder, this);
      }

      public MemberProxy<SqlDataType> GetConstrainedTypeSlot()
      {
        return CreateMemberProxy(this, (Builder builder) => ref builder.constrainedType);
      }

      /// <summary>
      /// A nested builder, when one is attached, takes precedence over a directly set constrained
      /// type value in both paths below.
      /// </summary>
      protected override OraPlIterandDeclarator BuildImpl()
      {
        if (base.Origin != null)
        {
          // The origin path copies the source node and passes the builder's copy tracker token
          // along to link the result to it.
          return base.Origin.Copy(
                    plsIdentifier.GetValue(),
                    keyword,
                    Option.New(
                      constrainedType.Builder?.Build() ?? constrainedType.Value),
                    base.CopyTrackerToken);
        }

        // Without an origin, a missing identifier surfaces as ArgumentNullException from the
        // emitter and is rethrown as the builder's missing member exception.
        try
        {
          return OraEmit.Instance.PlIterandDeclarator(
                    plsIdentifier.GetValue(),
                    keyword,
                    constrainedType.Builder?.Build() ?? constrainedType.Value);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }

    /// <summary>
    /// Identifies this node kind in serialized data; the Serializer reports it as its Key.
    /// </summary>
    private const long uniqueKey = 639276723780508341L;

    /// <summary>
    /// Exported as ISerializerDelegate so that MEF composition can find this serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraPlIterandDeclarator>
    {
      public override long Key
      {
        get { return OraPlIterandDeclarator.uniqueKey; }
      }

      /// <summary>
      /// The write order here must match the read order in CreateObject: identifier, then keyword,
      /// then type.
      /// </summary>
      protected override void WriteChildren(
        OraPlIterandDeclarator node,
        SerializerContext ctx)
      {
        ctx.Write(node.PlsIdentifier);
        node.Keyword.Serialize(ctx);
        node.ConstrainedType.Serialize(ctx);
      }

      /// <summary>
      /// Uses the unvalidated constructor, so a deserialized node is not checked for a null
      /// identifier.
      /// </summary>
      protected override OraPlIterandDeclarator CreateObject(
        SerializerContext ctx)
      {
        return new OraPlIterandDeclarator(
                (SqlName)ctx.Read(),
                Option<OraMutableImmutableKeyword>.Read(ctx),
                Option<SqlDataType>.Read(ctx),
                0);
      }
    }
  }
}
