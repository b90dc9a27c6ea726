/*
 * Represents an immutable AST node with three slots: an opening punctuator, a sequence of SqlName
 * items with SqlComma separators, and a closing punctuator. The internal constructors reject a
 * null member before storing it. The protected ValidationFiller constructor stores values as
 * given, and the serializer uses that path. The nested Builder can change only the column
 * sequence, while Lpar and Rpar are carried over from the origin node through Copy. GetSlot,
 * Replace and the serializer all handle the children in the same order: Lpar, ColumnsReference,
 * Rpar.
 */
namespace Miberia.AnsiSql.AST
{
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using System;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;

  //============================================================================
  //       Generated class for "JoinColumnReferenceList" node
  //============================================================================
  public class SqlJoinColumnReferenceList : SqlCompound
  {
    #region ----------  slots  ----------

    /// <summary>
    /// First slot (index 0 in GetSlot); it is never null on nodes built through the internal
    /// constructors.
    /// </summary>
    public readonly SqlPunctuator Lpar;

    /// <summary>
    /// This is the only member that the Builder and Copy can replace; Lpar and Rpar always come
    /// from the existing node.
    /// </summary>
    public readonly Sequence<SqlName, SqlComma> ColumnsReference;

    public readonly SqlPunctuator Rpar;

    #endregion ////// //////// /////////// //////// ////////////

    // ----------  Internal constructors    -----------------------------------
    [ExcludeFromCodeCoverage]
    internal SqlJoinColumnReferenceList(SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnsReference, SqlPunctuator rpar)
      : this(SqlJoinColumnReferenceList.MemberValidation(lpar, columnsReference, rpar) ? lpar : null, columnsReference, rpar, ValidationFiller.Validated)
    {}

    // ----------  Private constructors    ------------------------------------
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnsReference, SqlPunctuator rpar) {
      // Reports the first null member in the fixed order Lpar, ColumnsReference, Rpar; for
      // example, a non-null lpar with a null columnsReference yields "ColumnsReference" even if
      // rpar is also null.
      var __name = lpar == null ? "Lpar" : columnsReference == null ? "ColumnsReference" : rpar == null ? "Rpar" : null;
      if (__name != null)
        throw new ArgumentNullException(__name, $"{nameof(SqlJoinColumnReferenceList)} must not contain null members.");
      // Only true is ever returned (otherwise it throws), so the caller's ternary always picks
      // lpar; the ternary exists to run this check inside the constructor initializer before the
      // chained constructor stores the fields.
      return true;
    }

    /// <summary>
    /// Stores the three members without checking them, so callers that reach it directly, such as
    /// Serializer.CreateObject, skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlJoinColumnReferenceList(SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnsReference, SqlPunctuator rpar, ValidationFiller __filler)
      : base(__filler) {
      this.Lpar = lpar;
      this.ColumnsReference = columnsReference;
      this.Rpar = rpar;
    }

    /// <summary>
    /// Runs the same validation as the first internal constructor, but also records a source
    /// location and passes false as the error flag to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlJoinColumnReferenceList(SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnsReference, SqlPunctuator rpar, ref LocationInfo locationInfo)
      : this(ref locationInfo, SqlJoinColumnReferenceList.MemberValidation(lpar, columnsReference, rpar) ? lpar : null, columnsReference, rpar)
    {}

    [ExcludeFromCodeCoverage]
    protected SqlJoinColumnReferenceList(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnsReference, SqlPunctuator rpar)
      : base(ref locationInfo, false) {
      this.Lpar = lpar;
      this.ColumnsReference = columnsReference;
      this.Rpar = rpar;
    }

    // ----------  Protected error constructors    ----------------------------
    [ExcludeFromCodeCoverage]
    protected SqlJoinColumnReferenceList(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
    }

    // ----------  Internal error constructors    -----------------
    [ExcludeFromCodeCoverage]
    protected internal SqlJoinColumnReferenceList(Sequence<PlainAtom> text)
      : base(text) {
    }

    /// <summary>
    /// Error node: passes true as the error flag and leaves all three slot fields at null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlJoinColumnReferenceList(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected SqlJoinColumnReferenceList(PlainAtom node)
      : base(node) {
    }

    public const string NodeName = "JoinColumnReferenceList";

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.JoinColumnReferenceList;

    #region ////////  Private/Protected/Non public    ////////////

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // The index must be in 0..SlotCount-1; any other value, such as 3 or -1, throws
      // ArgumentException, so the cases must stay in step with SlotCount.
      switch (index) {
        case 0:
          return slot.Fill(this.Lpar);
        case 1:
          // The sequence fills the slot itself instead of being handed to slot.Fill as a single
          // node.
          return this.ColumnsReference.Fill(ref slot);
        case 2:
          return slot.Fill(this.Rpar);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    #endregion ////// /////////////// //////// ////////////

    // ----------  Builder    -------------
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlJoinColumnReferenceList>
    {
      /// <summary>
      /// Only the column sequence is copied from origin; the punctuators stay on Origin and
      /// BuildImpl reuses them through Copy.
      /// </summary>
      public Builder(SqlJoinColumnReferenceList origin = null) : base(origin) {
        if (origin != null) {
          this.columnsReference = origin.ColumnsReference;
        }
      }

      public override int TypeId => SqlConstants.JoinColumnReferenceList;

      private Sequence<SqlName, SqlComma> columnsReference;

      private SequenceBuilder<SqlName, SqlComma> columnsReferenceBuilder;

      /// <summary>
      /// Created lazily from the current columnsReference on first access and then reused, so edits
      /// made through it accumulate until the ColumnsReference setter discards it.
      /// </summary>
      public SequenceBuilder<SqlName, SqlComma> ColumnsReferenceBuilder => columnsReferenceBuilder ?? (columnsReferenceBuilder = this.CreateSequenceBuilder(columnsReference));

      public Sequence<SqlName, SqlComma> ColumnsReference {
        get { return columnsReference; }
        set {
          this.columnsReference = value;
          SetModified();
          // Drops any earlier sequence builder so that BuildImpl uses the newly assigned sequence
          // rather than a builder made from the old one.
          columnsReferenceBuilder = null;
        }
      }

      protected override SqlJoinColumnReferenceList BuildImpl() {
        if (Origin != null) {
          // A pending sequence builder takes precedence over the stored sequence; if both are
          // null, Copy keeps the origin's ColumnsReference because it treats a null argument as
          // "keep current".
          return Origin.Copy(
            columnsReferenceBuilder?.Build() ?? columnsReference,
            CopyTrackerToken);
        }
        else {
          try {
            // Without an origin, only the column sequence and Comments are passed on; any
            // ArgumentNullException raised here is turned into the builder's missing-member
            // exception.
            return SqlEmit.Instance.JoinColumnReferenceList(
              columnsReferenceBuilder?.Build() ?? columnsReference,
              Comments);
          }
          catch (ArgumentNullException ex) {
            throw GetMissingMemberException(ex);
          }
        }
      }
    } // of class Builder

    // ----------  Factory    ------------
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<SqlJoinColumnReferenceList, Builder>
    {
      protected override SqlJoinColumnReferenceList CreateErrorNode(ref LocationInfo location) {
        return new SqlJoinColumnReferenceList(ref location);
      }

      protected override SqlJoinColumnReferenceList CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlJoinColumnReferenceList(text);
      }

      public override Builder CreateBuilder(SqlJoinColumnReferenceList node) {
        return new SqlJoinColumnReferenceList.Builder(node);
      }
    }

    /// <summary>
    /// The NodeFactory is created on first access and reused afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlJoinColumnReferenceList, Builder> Factory => (factory ?? (factory = new NodeFactory()));

    #region ////////  Copying and Equality    ////////////

    [ExcludeFromCodeCoverage]
    public SqlJoinColumnReferenceList Copy(
      Sequence<SqlName, SqlComma> columnsReference = null,
      ICopyTrackerTokenSource trackerTokenSource = null) {
      // A null columnsReference keeps the current one, so Copy cannot clear the sequence; Lpar and
      // Rpar always come from this node.
      SqlJoinColumnReferenceList result = SqlEmit.Instance.CreateJoinColumnReferenceList(
        this.Lpar,
        columnsReference ?? this.ColumnsReference,
        this.Rpar);
      // Links the new node to this one, using the optional tracker token source.
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Each of the three children is passed through the replacer context in slot order, and a new
      // node is built from the results.
      return SqlEmit.Instance.CreateJoinColumnReferenceList(
        ctx.Apply(this.Lpar),
        ctx.Apply(this.ColumnsReference),
        ctx.Apply(this.Rpar));
    }

    #endregion ////// //////// ////////////

    // Serialization support
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlJoinColumnReferenceList>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(SqlJoinColumnReferenceList node, SerializerContext ctx) {
        // The write order Lpar, ColumnsReference, Rpar must match the read order in CreateObject.
        ctx.Write(node.Lpar);
        node.ColumnsReference.Serialize(ctx);
        ctx.Write(node.Rpar);
      }

      protected override SqlJoinColumnReferenceList CreateObject(SerializerContext ctx) {
        // Reads the children in the order they were written and uses the ValidationFiller.Filler
        // constructor, so MemberValidation is not run on deserialized input.
        return new SqlJoinColumnReferenceList(
          (SqlPunctuator) ctx.Read(),
          Sequence<SqlName, SqlComma>.Read(ctx),
          (SqlPunctuator) ctx.Read(),
          ValidationFiller.Filler);
      }
    }  // of SqlJoinColumnReferenceList.Serializer class
    #region ----------  Hash  ----------

    /// <summary>
    /// Value returned by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723485839639L;

    #endregion // of Hash ////////////////////////////////////////////////////////


  } // of class SqlJoinColumnReferenceList

} // of namespace Miberia.AnsiSql.AST
