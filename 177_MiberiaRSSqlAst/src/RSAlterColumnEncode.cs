/*
 * An immutable syntax-tree node for an ALTER COLUMN action that changes a column's encoding,
 * holding one required RSEncodeColumnAttribute child. Internal constructors reject a null
 * attribute, while protected ones assign it unchecked for deserialization or leave it unset on
 * error nodes. The child is exposed as the node's single slot and is the only value serialized.
 * New versions come from Copy, Replace or the nested Builder, and each of these creates the node
 * through RSEmit.Instance.
 */
namespace Miberia.RS.Sql.Ast {
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.ComponentModel.Composition;

  using Zenletia.Common;
  using Zenletia.Common.AST;
  using AST = Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;

  using Miberia.AnsiSql.AST;

  public class RSAlterColumnEncode : SqlAlterColumnAction,
    IRSAst {
    public const string NodeName = "AlterColumnEncode";

    public readonly RSEncodeColumnAttribute EncodeValue;

    /// <summary>
    /// Reading RSLanguageServices.InitToken makes that class's static initialization run before any
    /// node of this type is built.
    /// </summary>
    static RSAlterColumnEncode() {
      InitToken = RSLanguageServices.InitToken;
    }

    /// <summary>
    /// Validation runs in the initializer, so a null attribute throws ArgumentNullException before
    /// the unchecked constructor assigns anything.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Internal use token")]
    [ExcludeFromCodeCoverage]
    internal RSAlterColumnEncode(RSEncodeColumnAttribute encodeValue)
      : this(MemberValidation(encodeValue) ? encodeValue : null, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(RSEncodeColumnAttribute encodeValue) {
      string argumentName =
        encodeValue == null ? "EncodeValue" :
        null;
      if (argumentName != null)
        throw new ArgumentNullException(argumentName, "RSAlterColumnEncode must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int only separates this unchecked overload from the validating one; the
    /// serializer relies on it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSAlterColumnEncode(RSEncodeColumnAttribute encodeValue, int __filler)
      : base(0) {
      var _ = InitToken;
      EncodeValue = encodeValue;
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Internal use token")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [ExcludeFromCodeCoverage]
    internal RSAlterColumnEncode(RSEncodeColumnAttribute encodeValue, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(encodeValue) ? encodeValue : null) {
    }

    /// <summary>
    /// Assigns without checking; reached from the internal location-aware constructor after
    /// validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSAlterColumnEncode(ref LocationInfo locationInfo, RSEncodeColumnAttribute encodeValue)
      : base(ref locationInfo, false) {
      var _ = InitToken;
      EncodeValue = encodeValue;
    }

    /// <summary>
    /// EncodeValue stays unset on nodes made through this or the other error constructors below.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [ExcludeFromCodeCoverage]
    protected RSAlterColumnEncode(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
      var _ = InitToken;
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [ExcludeFromCodeCoverage]
    protected internal RSAlterColumnEncode(Sequence<PlainAtom> text)
      : base(text) {
      var _ = InitToken;
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [ExcludeFromCodeCoverage]
    protected internal RSAlterColumnEncode(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
      var _ = InitToken;
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Internal use token")]
    [ExcludeFromCodeCoverage]
    protected RSAlterColumnEncode(PlainAtom node)
      : base(node) {
      var _ = InitToken;
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "slot", Justification = "Internal use token")]
    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get { return RSConstants.AlterColumnEncode; }
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "slot", Justification = "Internal use token")]
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
      case 0: return slot.Fill(EncodeValue);
      default:
        throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 1; }
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services {
      get { return RSLanguageServices.Instance; }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<RSAlterColumnEncode, Builder> {
      protected override RSAlterColumnEncode CreateErrorNode(ref LocationInfo location) {
        return new RSAlterColumnEncode(ref location);
      }

      protected override RSAlterColumnEncode CreateErrorNode(Sequence<PlainAtom> text) {
        return new RSAlterColumnEncode(text);
      }

      public override Builder CreateBuilder(RSAlterColumnEncode node) {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<RSAlterColumnEncode, Builder> Factory {
      get {
        // Created on first access and reused afterwards.
        return factory ?? (factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<RSAlterColumnEncode> {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Only the encode attribute is written, so CreateObject reads exactly one value back.
      /// </summary>
      protected override void WriteChildren(RSAlterColumnEncode node, SerializerContext ctx) {
        ctx.Write(node.EncodeValue);
      }

      protected override RSAlterColumnEncode CreateObject(SerializerContext ctx) {
        return new RSAlterColumnEncode((RSEncodeColumnAttribute)ctx.Read(), 0);
      }
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [ExcludeFromCodeCoverage]
    public RSAlterColumnEncode Copy(Option<RSEncodingKeyword>? encodingKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var __result = RSEmit.Instance.CreateAlterColumnEncode(EncodeValue.Copy(encodingKeyword, trackerTokenSource));
      TrackCopy(__result, trackerTokenSource);
      return __result;
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [ExcludeFromCodeCoverage]
    protected override AST.Compound Replace(ReplacerContext ctx) {
      // The attribute is passed through the replacer context and wrapped in a freshly emitted
      // node.
      return RSEmit.Instance.CreateAlterColumnEncode(ctx.Apply<RSEncodeColumnAttribute>(EncodeValue));
    }

    private const long uniqueKey = 639276723832700905L;

    private static readonly Nil InitToken;
    private static NodeFactory factory;

    #pragma warning disable CS0612

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<RSAlterColumnEncode> {
      /// <summary>
      /// Unlike the partition builder, the required child is copied straight into the member so
      /// that it is available to BuildImpl.
      /// </summary>
      public Builder(RSAlterColumnEncode origin = null)
        : base(origin) {
        if (origin != null)
          encodeValue.Value = origin.EncodeValue;
      }


      public override int TypeId {
        get { return RSConstants.AlterColumnEncode; }
      }

      public RSEncodeColumnAttribute EncodeValue
      {
        get { return encodeValue.Value; }
        // Null is rejected here with ArgumentNullException, so the member can only become null
        // through its default state in a builder made without an origin.
        set { encodeValue.SetValue(value ?? throw new System.ArgumentNullException("value", "EncodeValue value can't be null."), this); }
      }

      public TBuilder GetEncodeValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : RSEncodeColumnAttribute
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder(factory, ref encodeValue);
      }

      public void SetEncodeValueBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : RSEncodeColumnAttribute {
        encodeValue.SetBuilder(builder, this);
      }

      public MemberProxy<RSEncodeColumnAttribute> GetEncodeValueSlot() {
        return CreateMemberProxy<RSAlterColumnEncode.Builder, RSEncodeColumnAttribute>(this, static builder => ref builder.encodeValue);
      }

      /// <summary>
      /// There is no Origin branch, so the result is always emitted anew from the child builder's
      /// output or the stored value, without copy tracking; an ArgumentNullException from the emit
      /// call is rethrown as a missing-member exception.
      /// </summary>
      protected override RSAlterColumnEncode BuildImpl() {
        try {
          return RSEmit.Instance.AlterColumnEncode(encodeValue.Builder?.Build() ?? encodeValue.Value);
        }
        catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
      }

      private Member<RSEncodeColumnAttribute> encodeValue;
    }
    #pragma warning restore CS0612
  }
}
