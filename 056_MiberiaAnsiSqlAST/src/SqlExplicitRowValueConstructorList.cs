/*
 * Defines the immutable AST node for a parenthesized, comma-separated list of row value
 * constructor elements: an opening punctuator, the element sequence and a closing punctuator.
 * Internal constructors reject null members before any field is set. Protected overloads either
 * set the fields without checks (the serializer uses one) or build error nodes from a location or
 * from raw text. The node exposes its three children to the tree framework as numbered slots and
 * rebuilds itself through SqlEmit when copied or replaced. A nested serializer writes and reads
 * the children in the fixed order Lpar, list, Rpar, and a nested Builder collects a changed
 * element list and produces a new node from it.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST {
  #region Node definition
  /// <summary>
  /// Represents the AST node for the 'ExplicitRowValueConstructorList' syntactic category.
  /// </summary>
  /// <remarks>
  /// type SqlExplicitRowValueConstructorList = { lpar: System.SqlPunctuator; rowValueConstructorElementList: Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlRowValueConstructorElement,System.SqlComma>; rpar: System.SqlPunctuator }
  /// </remarks>
  public class SqlExplicitRowValueConstructorList : SqlExplicitRowValueConstructor {
    #region Members
    /// <summary>
    /// Opening punctuator. Copy and the Builder reuse it unchanged, so only the element list can be
    /// swapped through those paths.
    /// </summary>
    public readonly SqlPunctuator Lpar;
    /// <summary>
    /// Elements together with their separating commas. Slot 1 and the middle part of the serialized
    /// form both come from this sequence.
    /// </summary>
    public readonly Sequence<SqlRowValueConstructorElement,SqlComma> RowValueConstructorElementList;
    public readonly SqlPunctuator Rpar;

    #endregion 
    #region Constants
    /// <summary>
    /// The composition tag name of the node.
    /// </summary>
    public const string NodeName = "ExplicitRowValueConstructorList";

    /// <summary>
    /// Key that the nested Serializer reports for this node type. It is separate from NodeName and
    /// from the AstType value.
    /// </summary>
    private const long uniqueKey = 639276723485698410L;

    #endregion
    #region Constructors
    /// <summary>
    /// MemberValidation runs inside the chained call's argument list, so the null check happens
    /// before base(0) and before any field is assigned. It either throws or returns true, so the
    /// conditional always passes lpar through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlExplicitRowValueConstructorList(SqlPunctuator lpar, Sequence<SqlRowValueConstructorElement,SqlComma> rowValueConstructorElementList, SqlPunctuator rpar) : this (MemberValidation(lpar, rowValueConstructorElementList, rpar) ? lpar : null, rowValueConstructorElementList, rpar, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlRowValueConstructorElement,SqlComma> rowValueConstructorElementList, SqlPunctuator rpar)
    {
        // Picks the first null member in declaration order, so when both Lpar and Rpar are null
        // the exception names only Lpar.
        string memberName = ((object)lpar == null) ? "Lpar" : ((object)rowValueConstructorElementList == null) ? "RowValueConstructorElementList" : ((object)rpar == null) ? "Rpar" : null;

        if (memberName != null)
        {
            throw new System.ArgumentNullException(memberName, "SqlExplicitRowValueConstructorList must not contain null members.");
        }

        // The return value exists only so the check can sit inside a constructor-initializer
        // expression.
        return true;
    }

    /// <summary>
    /// The unused __filler argument gives this unchecked overload a different signature from the
    /// validated internal one. The serializer calls it directly, so deserialized children are not
    /// null-checked here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlExplicitRowValueConstructorList(SqlPunctuator lpar, Sequence<SqlRowValueConstructorElement,SqlComma> rowValueConstructorElementList, SqlPunctuator rpar, int __filler) : base(0) {
      Lpar = lpar;
      RowValueConstructorElementList = rowValueConstructorElementList;
      Rpar = rpar;
    }

    /// <summary>
    /// Applies the same validation as the location-less overload, then forwards to the protected
    /// constructor that records the location as a non-error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlExplicitRowValueConstructorList(SqlPunctuator lpar, Sequence<SqlRowValueConstructorElement,SqlComma> rowValueConstructorElementList, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, rowValueConstructorElementList, rpar) ? lpar : null, rowValueConstructorElementList, rpar){
    }

    /// <summary>
    /// Passes false for isError to the base, unlike the error-node constructors below, which pass
    /// true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlExplicitRowValueConstructorList(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlRowValueConstructorElement,SqlComma> rowValueConstructorElementList, SqlPunctuator rpar) : base(ref locationInfo, false) {
      Lpar = lpar;
      RowValueConstructorElementList = rowValueConstructorElementList;
      Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    protected SqlExplicitRowValueConstructorList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    /// <summary>
    /// Error node built from raw text atoms. The three members are left null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlExplicitRowValueConstructorList(Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Error node at a location: passes isError true and leaves the members null. NodeFactory uses
    /// it for CreateErrorNode.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlExplicitRowValueConstructorList(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected SqlExplicitRowValueConstructorList(PlainAtom node) : base(node) {
    }

    #endregion
    #region Overridden members

    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        // Numeric type id. The Builder's TypeId returns the same constant.
        return SqlConstants.ExplicitRowValueConstructorList;
      }
    }

    /// <summary>
    /// Maps slot index 0, 1 and 2 to Lpar, the element list and Rpar. The sequence fills the slot
    /// itself rather than being handed to slot.Fill. Any other index throws, so the cases must
    /// agree with SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch(index) {
        case 0:
            return slot.Fill(Lpar);
        case 1:
            return RowValueConstructorElementList.Fill(ref slot);
        case 2:
            return slot.Fill(Rpar);
        default:
            throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        // Must equal the number of cases in GetSlot, so adding a member means changing both.
        return 3;
      }
    }

    #endregion
    #region Factory

    /// <summary>
    /// Created on first access and cached in the static field below, so later reads return the same
    /// instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlExplicitRowValueConstructorList, SqlExplicitRowValueConstructorList.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    private static NodeFactory factory = null;

    #endregion
    #region Utilities

    [ExcludeFromCodeCoverage]
    public SqlExplicitRowValueConstructorList Copy
      (/* args = */ Sequence<SqlRowValueConstructorElement,SqlComma> rowValueConstructorElementList = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Only the element list can be replaced; the parentheses always come from this node. Passing
      // null keeps the current list, so Copy() with no arguments yields a node with the same three
      // children.
      var node = SqlEmit.Instance.CreateExplicitRowValueConstructorList(Lpar, rowValueConstructorElementList ?? RowValueConstructorElementList, Rpar);
      // Links the new node to this one through the optional tracker token source.
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Runs each child through the replacer context and builds a fresh node from the results
      // through SqlEmit.
      return SqlEmit.Instance.CreateExplicitRowValueConstructorList(ctx.Apply(Lpar), ctx.Apply(RowValueConstructorElementList), ctx.Apply(Rpar));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlExplicitRowValueConstructorList, SqlExplicitRowValueConstructorList.Builder> {
      /// <summary>
      /// Error nodes come from the location-based or text-based constructors, so they never pass
      /// through MemberValidation.
      /// </summary>
      protected override SqlExplicitRowValueConstructorList CreateErrorNode(ref LocationInfo location) {
        return new SqlExplicitRowValueConstructorList(ref location);
      }

      protected override SqlExplicitRowValueConstructorList CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlExplicitRowValueConstructorList(text);
      }

      public override SqlExplicitRowValueConstructorList.Builder CreateBuilder(SqlExplicitRowValueConstructorList node) {
        return new SqlExplicitRowValueConstructorList.Builder(node);
      }
    }

    #endregion
    #region IO
    /// <summary>
    /// Serializer delegate for 'ExplicitRowValueConstructorList' nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlExplicitRowValueConstructorList> {
      public override long Key {
        get {
          return SqlExplicitRowValueConstructorList.uniqueKey;
        }
      }

      protected override void WriteChildren(SqlExplicitRowValueConstructorList node, SerializerContext ctx) {
        // The write order Lpar, list, Rpar must match the read order in CreateObject.
        ctx.Write(node.Lpar);
        node.RowValueConstructorElementList.Serialize(ctx);
        ctx.Write(node.Rpar);
      }

      protected override SqlExplicitRowValueConstructorList CreateObject(SerializerContext ctx) {
        // C# evaluates arguments left to right, so the three reads consume Lpar, the list and Rpar
        // in the order WriteChildren wrote them. The filler overload skips MemberValidation.
        return new SqlExplicitRowValueConstructorList((SqlPunctuator) ctx.Read(), Sequence<SqlRowValueConstructorElement,SqlComma>.Read(ctx), (SqlPunctuator) ctx.Read(), 0);
      }
    }

    #endregion
    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlExplicitRowValueConstructorList>
    {
      /// <summary>
      /// Plain list value, taken from the origin node or assigned through the property.
      /// </summary>
      private Sequence<SqlRowValueConstructorElement,SqlComma> rowValueConstructorElementList;
      /// <summary>
      /// Builder over the list, created lazily. When it is present, BuildImpl builds from it and
      /// ignores the plain field.
      /// </summary>
      private SequenceBuilder<SqlRowValueConstructorElement,SqlComma> rowValueConstructorElementListBuilder;

      public Builder(SqlExplicitRowValueConstructorList origin = null) : base(origin)
      {
        if (origin != null)
        {
          rowValueConstructorElementList = origin.RowValueConstructorElementList;
        }
      }

      public override int TypeId => SqlConstants.ExplicitRowValueConstructorList;

      /// <summary>
      /// Created on first access from the list held at that moment. Edits then go through this
      /// builder until the list property is assigned again.
      /// </summary>
      public SequenceBuilder<SqlRowValueConstructorElement,SqlComma> RowValueConstructorElementListBuilder => rowValueConstructorElementListBuilder ?? (rowValueConstructorElementListBuilder = CreateSequenceBuilder(rowValueConstructorElementList));

      public Sequence<SqlRowValueConstructorElement,SqlComma> RowValueConstructorElementList { 
        get
        {
          return rowValueConstructorElementList;
        }
        set
        {
          rowValueConstructorElementList = value;
                    SetModified();

                    // Discards any sequence builder, so BuildImpl uses the newly assigned list
                    // rather than the builder's earlier contents.
                    rowValueConstructorElementListBuilder = null;
        }
      }

      protected override SqlExplicitRowValueConstructorList BuildImpl() {
        if (Origin != null) {
          // With an origin, the node is built via Copy, so the origin's parentheses are kept, and
          // a null list falls back to the origin's list. Example: a builder made from an existing
          // node with no edits returns a copy with identical children.
          return Origin.Copy(rowValueConstructorElementListBuilder?.Build() ?? rowValueConstructorElementList, CopyTrackerToken);
        } else {
          try {
            // Without an origin, only the list and the builder's Comments are passed, and the
            // parentheses are left to SqlEmit.
            return SqlEmit.Instance.ExplicitRowValueConstructorList(rowValueConstructorElementListBuilder?.Build() ?? rowValueConstructorElementList, Comments);
          } catch(ArgumentNullException exception) {
            // Turns an argument-null failure from the emitter into the exception that
            // GetMissingMemberException produces for this builder.
            throw GetMissingMemberException(exception);
          }
        }
      }
    }

    #endregion
  }
  #endregion
}
