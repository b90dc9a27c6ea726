/*
 * Defines an immutable expression node with a single keyword child that always reports atomic
 * precedence. The internal constructors reject a null keyword through MemberValidation and then
 * chain to the protected constructors that store the field, while the error constructors leave the
 * keyword unset. Generic tree code reaches the child through GetSlot and SlotCount; Copy and
 * Replace make new nodes through SqlEmit; and the nested Serializer writes and reads that one
 * child. The Builder either copies an origin node or asks SqlEmit for a fresh node built from its
 * comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {
  /// <summary>
  /// An AST node representing AST class "DefaultKeywordExpr".
  /// </summary>
  public class SqlDefaultKeywordExpr : SqlExpr {
    /// <summary>
    /// The name of the AST node class.
    /// </summary>
    public const string NodeName = "DefaultKeywordExpr";

    /// <summary>
    /// Assigned only by the two value constructors, so it stays null on nodes built by the error
    /// constructors.
    /// </summary>
    public readonly SqlKeyword Default;

    /// <summary>
    /// Fixed at atomic whatever keyword is held.
    /// </summary>
    protected internal override Precedence Precedence {
        get {
            return Precedence.Atomic;
        }
    }

    #region Constructors
    /// <summary>
    /// Validation runs inside the constructor initializer because no statement can run before
    /// chaining; it throws first, so the default branch of the ternary is never taken.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "MemberValidation performs checks on all parameters and throws whenever it encounters voilations.")]
    [ExcludeFromCodeCoverage]
    internal SqlDefaultKeywordExpr(SqlKeyword @default): this((MemberValidation(@default) ? @default : default(SqlKeyword)),
                0
            ) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @default) {
      // The exception names the field, not the constructor parameter.
      string argumentMessage = (@default == null) ? nameof(Default) : null;
      if (argumentMessage != null) {
        throw new ArgumentNullException(argumentMessage, "SqlDefaultKeywordExpr must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The unused int only sets this overload apart from the validating internal one, which takes
    /// the same keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDefaultKeywordExpr(SqlKeyword @default, int __filler) : base(0) {
        Default = @default;
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "MemberValidation performs checks on all parameters and throws whenever it encounters voilations.")]
    [ExcludeFromCodeCoverage]
    internal SqlDefaultKeywordExpr(SqlKeyword @default, ref LocationInfo locationInfo): this(ref locationInfo,
                (MemberValidation(@default) ? @default : default(SqlKeyword))
            ) {
    }

    /// <summary>
    /// The false argument marks this as a normal node with location info, not an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDefaultKeywordExpr(ref LocationInfo locationInfo, SqlKeyword @default): base(ref locationInfo, false) {
        Default = @default;
    }

    /// <summary>
    /// A true isError produces an error node whose Default is never assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDefaultKeywordExpr(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Error node built from raw atoms; Default stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlDefaultKeywordExpr(Sequence<PlainAtom> text): base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlDefaultKeywordExpr(ref LocationInfo locationInfo): base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected SqlDefaultKeywordExpr(PlainAtom node): base(node) {
    }

    #endregion

    #region Methods
    [ExcludeFromCodeCoverage]
    protected override int AstType {
        get {
            return SqlConstants.DefaultKeywordExpr;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Only index 0 is valid, matching SlotCount of 1; any other index, negative ones included,
      // throws.
      if (index == 0) return slot.Fill(Default);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 1; }
    }
    #endregion

    #region Factory

    static NodeFactory factory = null;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlDefaultKeywordExpr, Builder> Factory {
      // Created on first access and then reused.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<SqlDefaultKeywordExpr, Builder> {
      #region Methods

      protected override SqlDefaultKeywordExpr CreateErrorNode(
                ref LocationInfo location) {
          // Error nodes from the factory go through the constructors that set isError to true.
          return new SqlDefaultKeywordExpr(ref location);
      }

      protected override SqlDefaultKeywordExpr CreateErrorNode(Sequence<PlainAtom> text) {
          return new SqlDefaultKeywordExpr(text);
      }

      public override Builder CreateBuilder(SqlDefaultKeywordExpr node) {
          return new Builder(node);
      }
      #endregion
    }
    #endregion

    #region Copy
    [ExcludeFromCodeCoverage]
    public SqlDefaultKeywordExpr Copy(
            ICopyTrackerTokenSource trackerTokenSource = null) {
        // The current Default is passed straight to SqlEmit, and the new node is then registered
        // with the optional token source.
        var copy = SqlEmit.Instance.CreateDefaultKeywordExpr(@default: Default);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    #endregion

    #region Replace

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // The child goes through ctx.Apply, so a replacement made inside the keyword shows up in the
      // new node.
      return SqlEmit.Instance.CreateDefaultKeywordExpr(@default: ctx.Apply(Default));
    }

    #endregion

    #region Serialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    [SuppressMessage("Microsoft.Usage", "CA1812")]
    internal class Serializer: Compound.CompoundSerializer<SqlDefaultKeywordExpr> {

        public override long Key {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(SqlDefaultKeywordExpr node, SerializerContext ctx) {
          // Writes exactly one child, which CreateObject reads back in the same order.
          ctx.Write(node.Default);
        }

        protected override SqlDefaultKeywordExpr CreateObject(SerializerContext ctx) {
          // Uses the filler constructor, which skips MemberValidation, so a null read back yields
          // a node with a null Default.
          return new SqlDefaultKeywordExpr((SqlKeyword)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Returned by Serializer.Key to tag this node type's serialized form.
    /// </summary>
    private const long uniqueKey = 639276723486254014;

    #endregion

    #region Builder
    /// <summary>
    /// Represents a builder of the SqlDefaultKeywordExpr used in construction and transformation
    /// operations for SQL syntax trees.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1034", Justification = "MemberProxies must be stored in nodes that may have them")]
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<SqlDefaultKeywordExpr> {

      /// <summary>
      /// The keyword has no builder member, so nothing is taken from the origin here.
      /// </summary>
      public Builder(SqlDefaultKeywordExpr origin = null): base(origin) {
      }

      /// <summary>
      /// Gets the `TypeId` handled by the builder.
      /// </summary>
      public override int TypeId {
        get {
          return SqlConstants.DefaultKeywordExpr;
        }
      }

      #region Build
      /// <summary>
      /// Builds and returns the node. During the build, validations are performed
      /// and diagnostics are produced.
      /// </summary>
      protected override SqlDefaultKeywordExpr BuildImpl() {
        // With an origin, the result copies the origin's keyword; the builder's Comments are not
        // passed on this path.
        if (Origin != null) {
          // Any builder-created node is copied to maintain controlled mutability
          return Origin.Copy(CopyTrackerToken);
        }
         try {
          // No keyword is supplied, only Comments; an ArgumentNullException from SqlEmit is
          // rethrown as a missing-member error.
          return SqlEmit.Instance.DefaultKeywordExpr(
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
