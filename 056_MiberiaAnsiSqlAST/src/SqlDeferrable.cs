using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {
  /// <summary>
  /// An AST node representing AST class "Deferrable".
  /// </summary>
  public class SqlDeferrable : SqlCompound, ISqlConstraintCharacteristics {
    /// <summary>
    /// The name of the AST node class.
    /// </summary>
    public const string NodeName = "Deferrable";

    /// <summary>
    /// Optional NOT; an empty option means plain DEFERRABLE.
    /// </summary>
    public readonly Option<SqlNotKeywordBase> Not;
    /// <summary>
    /// Required keyword; validated for null, unlike the optional Not.
    /// </summary>
    public readonly SqlKeyword Deferrable;

    #region Constructors
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword deferrable) {
      string argumentMessage = (deferrable == null) ? nameof(Deferrable) : null;
      if (argumentMessage != null) {
        throw new ArgumentNullException(argumentMessage, "SqlDeferrable must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Unchecked constructor used by the serializer; the int only selects this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlDeferrable(Option<SqlNotKeywordBase> not, SqlKeyword deferrable) : this(MemberValidation(deferrable) ? not : default, deferrable, 0) { }

    [ExcludeFromCodeCoverage]
    internal SqlDeferrable(Option<SqlNotKeywordBase> not, SqlKeyword deferrable, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(deferrable) ? not : default, deferrable) { }

    [ExcludeFromCodeCoverage]
    protected SqlDeferrable(Option<SqlNotKeywordBase> not, SqlKeyword deferrable, int __filler) : base(0) {
        Not = not;
        Deferrable = deferrable;
    }

    [ExcludeFromCodeCoverage]
    protected SqlDeferrable(ref LocationInfo locationInfo, Option<SqlNotKeywordBase> not, SqlKeyword deferrable) : base(ref locationInfo, false) {
        Not = not;
        Deferrable = deferrable;
    }

    [ExcludeFromCodeCoverage]
    protected SqlDeferrable(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlDeferrable(Sequence<PlainAtom> text): base(text) {
    }

    /// <summary>
    /// Error node: both members are left unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlDeferrable(ref LocationInfo locationInfo): base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected SqlDeferrable(PlainAtom node): base(node) {
    }

    #endregion

    #region Methods
    [ExcludeFromCodeCoverage]
    protected override int AstType {
        get {
            return SqlConstants.Deferrable;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Slot 0 is the optional NOT, delegated to the option so an empty value fills accordingly;
      // slot 1 is the keyword.
      if (index == 0) return Not.Fill(ref slot);
      if (index == 1) return slot.Fill(Deferrable);
      throw new ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// Two slots; must match GetSlot and the write order in WriteChildren.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 2; }
    }
    #endregion

    #region Factory

    static NodeFactory factory = null;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlDeferrable, Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<SqlDeferrable, Builder> {
      #region Methods

      protected override SqlDeferrable CreateErrorNode(
                ref LocationInfo location) {
          return new SqlDeferrable(ref location);
      }

      protected override SqlDeferrable CreateErrorNode(Sequence<PlainAtom> text) {
          return new SqlDeferrable(text);
      }

      public override Builder CreateBuilder(SqlDeferrable node) {
          return new Builder(node);
      }
      #endregion
    }
    #endregion

    #region Copy
    [ExcludeFromCodeCoverage]
    public SqlDeferrable Copy(
            Option<SqlNotKeywordBase>? not = null,
            ICopyTrackerTokenSource trackerTokenSource = null) {
        // A null nullable means "keep the current Not"; pass an empty option explicitly to drop
        // NOT. The keyword is always kept.
        var copy = SqlEmit.Instance.CreateDeferrable(not: (not == null) ? Not : not.Value, deferrable: Deferrable);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    #endregion

    #region Replace

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Both children go through the replacer, the optional one included.
      return SqlEmit.Instance.CreateDeferrable(not: ctx.Apply(Not), deferrable: ctx.Apply(Deferrable));
    }

    #endregion

    #region Serialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    [SuppressMessage("Microsoft.Usage", "CA1812")]
    internal class Serializer: Compound.CompoundSerializer<SqlDeferrable> {

        public override long Key {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(SqlDeferrable node, SerializerContext ctx) {
          // Write order is Not then Deferrable; CreateObject reads in that same order.
          node.Not.Serialize(ctx);
          ctx.Write(node.Deferrable);
        }

        protected override SqlDeferrable CreateObject(SerializerContext ctx) {
          return new SqlDeferrable(Option<SqlNotKeywordBase>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Serializer identity key; it must stay fixed so saved trees can be read.
    /// </summary>
    private const long uniqueKey = 639276723486255141;

    #endregion

    #region Builder
    /// <summary>
    /// Represents a builder of the SqlDeferrable used in construction and transformation
    /// operations for SQL syntax trees.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1034", Justification = "MemberProxies must be stored in nodes that may have them")]
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<SqlDeferrable> {
      Member<SqlNotKeywordBase> not;

      /// <summary>
      /// Only a present NOT is copied in; an empty option leaves the member unset.
      /// </summary>
      public Builder(SqlDeferrable origin = null): base(origin) {
          if (origin != null) {
              if (origin.Not.HasValue) {
                this.not.Value = origin.Not.Value;
              }
          }
      }

      /// <summary>
      /// Gets the `TypeId` handled by the builder.
      /// </summary>
      public override int TypeId {
        get {
          return SqlConstants.Deferrable;
        }
      }

      #region Properties
      /// <summary>
      /// Gets or sets the value for the `Not` member.
      /// </summary>

      public SqlNotKeywordBase Not {
          get { return this.not.Value; }
          // Null is allowed here because NOT is optional.
          set { this.not.SetValue(value, this); }
      }

      #endregion
      #region Methods

      /// <summary>
      /// Gets or sets the builder for the `Not` member. This 
      /// builder could have been created by the factory provided (if any)
      /// or by the `GetNotSlot` method.
      /// </summary>
      public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNotKeywordBase where TBuilder : BaseBuilder, IAstBuilder<TNode> {
          return GetBuilder(factory, ref not);
      }
      public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase {
          not.SetBuilder(builder, this);
      }

      /// <summary>
      /// Creates and returns a member proxy for the `Not` member.
      /// </summary>
      public MemberProxy<SqlNotKeywordBase> GetNotSlot() {
          // We need the lambda construct in order to create a reference as opposed to copying the value (note the difference between ref T return type and ref return) and support mutability
          return CreateMemberProxy(this, (builder) => ref builder.not);
      }
      #endregion

      #region Build
      /// <summary>
      /// Builds and returns the node. During the build, validations are performed
      /// and diagnostics are produced.
      /// </summary>
      protected override SqlDeferrable BuildImpl() {
        // A nested builder, if any, wins over the stored value; a null result gives an empty
        // option, so NOT is dropped from the copy.
        if (Origin != null) {
          // Any builder-created node is copied to maintain controlled mutability
          return Origin.Copy(not: Option.New(
                        ((IBuilder<SqlNotKeywordBase>)this.not.Builder)?.Build() ?? this.not.Value), trackerTokenSource: CopyTrackerToken);
        }
         try {
          // The keyword is not passed; the emitter supplies it, so only NOT and comments come from
          // the builder.
          return SqlEmit.Instance.Deferrable(
                    not: ((IBuilder<SqlNotKeywordBase>)this.not.Builder)?.Build()
                                ?? this.not.Value,
                    comments: Comments);
         } catch (ArgumentNullException ex) {
          throw GetMissingMemberException(ex);
         }
      }
      #endregion
    }
    #endregion
  }
}
