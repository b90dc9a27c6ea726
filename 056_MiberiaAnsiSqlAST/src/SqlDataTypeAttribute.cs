using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {
  /// <summary>
  /// An AST node representing AST class "DataTypeAttribute".
  /// </summary>
  public class SqlDataTypeAttribute : SqlTypeAttribute {
    /// <summary>
    /// The name of the AST node class.
    /// </summary>
    public const string NodeName = "DataTypeAttribute";

    /// <summary>
    /// Required child; the validating constructors reject null, while error and text constructors
    /// leave it unset.
    /// </summary>
    public readonly SqlDataType DataType;

    #region Constructors
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "MemberValidation performs checks on all parameters and throws whenever it encounters voilations.")]
    [ExcludeFromCodeCoverage]
    internal SqlDataTypeAttribute(SqlDataType dataType): this((MemberValidation(dataType) ? dataType : default(SqlDataType)),
                0
            ) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlDataType dataType) {
      // The parameter name reported is the field name, so callers see "DataType" rather than
      // "dataType".
      string argumentMessage = (dataType == null) ? nameof(DataType) : null;
      if (argumentMessage != null) {
        throw new ArgumentNullException(argumentMessage, "SqlDataTypeAttribute must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The int parameter only separates this unchecked overload from the validating one; the
    /// serializer uses it to rebuild nodes without re-validating.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDataTypeAttribute(SqlDataType dataType, int __filler) : base(0) {
        DataType = dataType;
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "MemberValidation performs checks on all parameters and throws whenever it encounters voilations.")]
    [ExcludeFromCodeCoverage]
    internal SqlDataTypeAttribute(SqlDataType dataType, ref LocationInfo locationInfo): this(ref locationInfo,
                (MemberValidation(dataType) ? dataType : default(SqlDataType))
            ) {
    }

    [ExcludeFromCodeCoverage]
    protected SqlDataTypeAttribute(ref LocationInfo locationInfo, SqlDataType dataType): base(ref locationInfo, false) {
        DataType = dataType;
    }

    [ExcludeFromCodeCoverage]
    protected SqlDataTypeAttribute(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlDataTypeAttribute(Sequence<PlainAtom> text): base(text) {
    }

    /// <summary>
    /// Error node: location only, isError true, DataType stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlDataTypeAttribute(ref LocationInfo locationInfo): base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected SqlDataTypeAttribute(PlainAtom node): base(node) {
    }

    #endregion

    #region Methods
    /// <summary>
    /// The name is taken from the child, so this throws on an error node whose DataType is null.
    /// </summary>
    public override string GetTypeName() {
        return DataType.GetTypeName();
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType {
        get {
            return SqlConstants.DataTypeAttribute;
        }
    }

    /// <summary>
    /// Slot 0 is the only slot; it must stay in step with SlotCount and with WriteChildren order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      if (index == 0) return slot.Fill(DataType);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 1; }
    }
    #endregion

    #region Factory

    /// <summary>
    /// Lazily created without locking; two threads may each create a factory, which is harmless
    /// since it holds no state.
    /// </summary>
    static NodeFactory factory = null;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlDataTypeAttribute, Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<SqlDataTypeAttribute, Builder> {
      #region Methods

      protected override SqlDataTypeAttribute CreateErrorNode(
                ref LocationInfo location) {
          return new SqlDataTypeAttribute(ref location);
      }

      protected override SqlDataTypeAttribute CreateErrorNode(Sequence<PlainAtom> text) {
          return new SqlDataTypeAttribute(text);
      }

      public override Builder CreateBuilder(SqlDataTypeAttribute node) {
          return new Builder(node);
      }
      #endregion
    }
    #endregion

    #region Copy
    /// <summary>
    /// A null argument keeps the current DataType, so Copy cannot be used to clear it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlDataTypeAttribute Copy(
            SqlDataType dataType = null,
            ICopyTrackerTokenSource trackerTokenSource = null) {
        var copy = SqlEmit.Instance.CreateDataTypeAttribute(dataType: dataType ?? DataType);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    #endregion

    #region Replace

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // The child is passed through the replacer before a new node is emitted; this node itself is
      // never mutated.
      return SqlEmit.Instance.CreateDataTypeAttribute(dataType: ctx.Apply(DataType));
    }

    #endregion

    #region Serialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    [SuppressMessage("Microsoft.Usage", "CA1812")]
    internal class Serializer: Compound.CompoundSerializer<SqlDataTypeAttribute> {

        public override long Key {
            get { return uniqueKey; }
        }

        /// <summary>
        /// Writes exactly one child; CreateObject must read the same count in the same order.
        /// </summary>
        protected override void WriteChildren(SqlDataTypeAttribute node, SerializerContext ctx) {
          ctx.Write(node.DataType);
        }

        protected override SqlDataTypeAttribute CreateObject(SerializerContext ctx) {
          return new SqlDataTypeAttribute((SqlDataType)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Serializer identity key; changing it stops previously serialized trees from reading back.
    /// </summary>
    private const long uniqueKey = 639276723486252965;

    #endregion

    #region Builder
    /// <summary>
    /// Represents a builder of the SqlDataTypeAttribute used in construction and transformation
    /// operations for SQL syntax trees.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1034", Justification = "MemberProxies must be stored in nodes that may have them")]
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<SqlDataTypeAttribute> {
      Member<SqlDataType> dataType;

      /// <summary>
      /// Without an origin, DataType stays unset until assigned, and Build then reports it missing.
      /// </summary>
      public Builder(SqlDataTypeAttribute origin = null): base(origin) {
          if (origin != null) {
              this.dataType.Value = origin.DataType;
          }
      }

      /// <summary>
      /// Gets the `TypeId` handled by the builder.
      /// </summary>
      public override int TypeId {
        get {
          return SqlConstants.DataTypeAttribute;
        }
      }

      #region Properties
      /// <summary>
      /// Gets or sets the value for the `DataType` member.
      /// </summary>

      public SqlDataType DataType {
          get { return this.dataType.Value; }
          // Null is rejected here because the node requires this member.
          set { this.dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this); }
      }

      #endregion
      #region Methods

      /// <summary>
      /// Gets or sets the builder for the `DataType` member. This 
      /// builder could have been created by the factory provided (if any)
      /// or by the `GetDataTypeSlot` method.
      /// </summary>
      public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode> {
          return GetBuilder(factory, ref dataType);
      }
      public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType {
          dataType.SetBuilder(builder, this);
      }

      /// <summary>
      /// Creates and returns a member proxy for the `DataType` member.
      /// </summary>
      public MemberProxy<SqlDataType> GetDataTypeSlot() {
          // We need the lambda construct in order to create a reference as opposed to copying the value (note the difference between ref T return type and ref return) and support mutability
          return CreateMemberProxy(this, (builder) => ref builder.dataType);
      }
      #endregion

      #region Build
      /// <summary>
      /// Builds and returns the node. During the build, validations are performed
      /// and diagnostics are produced.
      /// </summary>
      protected override SqlDataTypeAttribute BuildImpl() {
        // With an origin the result is a copy carrying the builder's value, so the origin node is
        // left as it was.
        if (Origin != null) {
          // Any builder-created node is copied to maintain controlled mutability
          return Origin.Copy(dataType.GetValue(), CopyTrackerToken);
        }
         try {
          return SqlEmit.Instance.DataTypeAttribute(
                    dataType: dataType.GetValue());
         } catch (ArgumentNullException ex) {
          throw GetMissingMemberException(ex);
         }
      }
      #endregion
    }
    #endregion
  }
}
