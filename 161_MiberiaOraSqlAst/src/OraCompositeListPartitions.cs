/*
 * Represents an immutable syntax-tree node for a composite list partitioning clause: a common list
 * partition body, a subpartition option, then a comma-separated list of partition descriptions
 * between two punctuators. The internal constructors check every member for null before passing to
 * protected constructors that only assign fields, while other constructors build error nodes from
 * a location or raw text. The five children are exposed in one fixed order through GetSlot,
 * written and read back in that same order by the Serializer, and rebuilt through OraEmit by Copy
 * and Replace. The nested Builder gathers members, optionally seeded from an existing node, and
 * BuildImpl either copies that origin or emits a fresh node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraCompositeListPartitions : OraTablePartitioningClause {
    /// <summary>
    /// These fields are assigned only in constructors; the error-node constructors never assign
    /// them, so in error nodes all five stay null.
    /// </summary>
    public readonly OraCommonListPartition Body;
    public readonly OraSubPartitionOption SubPartitionByRangeOrListOrHash;
    public readonly SqlPunctuator Lpar;
    public readonly Sequence<OraListPartitionDescription, SqlComma> ListPartitionDesc;
    public readonly SqlPunctuator Rpar;

    public const String NodeName = "CompositeListPartitions";
    /// <summary>
    /// Created on first read of the Factory property and reused afterwards.
    /// </summary>
    static NodeFactory factory;
    /// <summary>
    /// Returned by the Serializer's Key property.
    /// </summary>
    const long uniqueKey = 639276723778804580L;

    /// <summary>
    /// Validation runs inside the constructor initializer, before any field is assigned;
    /// MemberValidation either throws or returns true, so the conditional always passes body
    /// through unchanged, and the trailing 0 only selects the protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraCompositeListPartitions(OraCommonListPartition body, OraSubPartitionOption subPartitionByRangeOrListOrHash, SqlPunctuator lpar, Sequence<OraListPartitionDescription, SqlComma> listPartitionDesc, SqlPunctuator rpar)
      : this(MemberValidation(body, subPartitionByRangeOrListOrHash, lpar, listPartitionDesc, rpar) ? body : null, subPartitionByRangeOrListOrHash, lpar, listPartitionDesc, rpar, 0) {
    }

    [ExcludeFromCodeCoverage]
    static Boolean MemberValidation(OraCommonListPartition body, OraSubPartitionOption subPartitionByRangeOrListOrHash, SqlPunctuator lpar, Sequence<OraListPartitionDescription, SqlComma> listPartitionDesc, SqlPunctuator rpar) {
      // Members are checked in declaration order and only the first null one is named, so if both
      // lpar and rpar are null the exception reports "Lpar".
      String nullMember = body == null ? "Body" : subPartitionByRangeOrListOrHash == null ? "SubPartitionByRangeOrListOrHash" : lpar == null ? "Lpar" : listPartitionDesc == null ? "ListPartitionDesc" : rpar == null ? "Rpar" : null;
      if (nullMember != null) {
        throw new ArgumentNullException(nullMember, "OraCompositeListPartitions must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Assigns without any null check; the Serializer calls this overload, so deserialized nodes
    /// skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraCompositeListPartitions(OraCommonListPartition body, OraSubPartitionOption subPartitionByRangeOrListOrHash, SqlPunctuator lpar, Sequence<OraListPartitionDescription, SqlComma> listPartitionDesc, SqlPunctuator rpar, Int32 __filler)
      : base(0) {
      this.Body = body;
      this.SubPartitionByRangeOrListOrHash = subPartitionByRangeOrListOrHash;
      this.Lpar = lpar;
      this.ListPartitionDesc = listPartitionDesc;
      this.Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    internal OraCompositeListPartitions(OraCommonListPartition body, OraSubPartitionOption subPartitionByRangeOrListOrHash, SqlPunctuator lpar, Sequence<OraListPartitionDescription, SqlComma> listPartitionDesc, SqlPunctuator rpar, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(body, subPartitionByRangeOrListOrHash, lpar, listPartitionDesc, rpar) ? body : null, subPartitionByRangeOrListOrHash, lpar, listPartitionDesc, rpar) {
    }

    /// <summary>
    /// Like the unchecked constructor above, but records source location and passes false as the
    /// error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraCompositeListPartitions(ref LocationInfo locationInfo, OraCommonListPartition body, OraSubPartitionOption subPartitionByRangeOrListOrHash, SqlPunctuator lpar, Sequence<OraListPartitionDescription, SqlComma> listPartitionDesc, SqlPunctuator rpar)
      : base(ref locationInfo, false) {
      this.Body = body;
      this.SubPartitionByRangeOrListOrHash = subPartitionByRangeOrListOrHash;
      this.Lpar = lpar;
      this.ListPartitionDesc = listPartitionDesc;
      this.Rpar = rpar;
    }

    /// <summary>
    /// Leaves all members unassigned; the flag decides whether the base marks the node as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraCompositeListPartitions(ref LocationInfo locationInfo, Boolean isError)
      : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraCompositeListPartitions(Sequence<PlainAtom> text)
      : base(text) {
    }

    /// <summary>
    /// Error-node constructor used by NodeFactory; it passes true as the error flag and sets no
    /// members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraCompositeListPartitions(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected OraCompositeListPartitions(PlainAtom node)
      : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override Int32 AstType {
      get { return OraConstants.CompositeListPartitions; }
    }

    /// <summary>
    /// Indexes 0 to 4 follow field declaration order and must stay consistent with SlotCount; index
    /// 3 is filled by the sequence itself rather than by slot.Fill, and any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Int32 GetSlot(Int32 index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill(Body);
        case 1:
          return slot.Fill(SubPartitionByRangeOrListOrHash);
        case 2:
          return slot.Fill(Lpar);
        case 3:
          return ListPartitionDesc.Fill(ref slot);
        case 4:
          return slot.Fill(Rpar);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override Int32 SlotCount {
      // Must equal the number of cases handled in GetSlot.
      get { return 5; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<OraCompositeListPartitions, Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// A null argument keeps the current member, so Copy can never clear a member; Lpar and Rpar
    /// are always reused. For example, Copy(body: b) yields a node holding b plus the other four
    /// original children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCompositeListPartitions Copy(OraCommonListPartition body = null, OraSubPartitionOption subPartitionByRangeOrListOrHash = null, Sequence<OraListPartitionDescription, SqlComma> listPartitionDesc = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      OraCompositeListPartitions that = OraEmit.Instance.CreateCompositeListPartitions(body ?? Body, subPartitionByRangeOrListOrHash ?? SubPartitionByRangeOrListOrHash, Lpar, listPartitionDesc ?? ListPartitionDesc, Rpar);
      TrackCopy(that, trackerTokenSource);
      return that;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Each of the five children goes through ctx.Apply in slot order, and the results feed a new
      // node built by OraEmit.
      return OraEmit.Instance.CreateCompositeListPartitions(ctx.Apply(this.Body), ctx.Apply(this.SubPartitionByRangeOrListOrHash), ctx.Apply(this.Lpar), ctx.Apply(this.ListPartitionDesc), ctx.Apply(this.Rpar));
    }


    /// <summary>
    /// Supplies error nodes, built from a location or from raw text, and builders seeded from an
    /// existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    sealed class NodeFactory : Factory<OraCompositeListPartitions, Builder> {
      protected override OraCompositeListPartitions CreateErrorNode(ref LocationInfo location) {
        return new OraCompositeListPartitions(ref location);
      }

      protected override OraCompositeListPartitions CreateErrorNode(Sequence<PlainAtom> text) {
        return new OraCompositeListPartitions(text);
      }

      public override Builder CreateBuilder(OraCompositeListPartitions node) {
        return new Builder(node);
      }
    }


    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraCompositeListPartitions> {
      public override Int64 Key {
        get { return OraCompositeListPartitions.uniqueKey; }
      }

      /// <summary>
      /// The write order must match the read order in CreateObject exactly; the sequence writes
      /// itself through its own Serialize method.
      /// </summary>
      protected override void WriteChildren(OraCompositeListPartitions node, SerializerContext ctx) {
        ctx.Write(node.Body);
        ctx.Write(node.SubPartitionByRangeOrListOrHash);
        ctx.Write(node.Lpar);
        node.ListPartitionDesc.Serialize(ctx);
        ctx.Write(node.Rpar);
      }

      protected override OraCompositeListPartitions CreateObject(SerializerContext ctx) {
        // Arguments are evaluated left to right, so each ctx.Read call consumes the next child in
        // the order WriteChildren wrote them.
        return new OraCompositeListPartitions((OraCommonListPartition)ctx.Read(), (OraSubPartitionOption)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<OraListPartitionDescription, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
      }
    }


    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraCompositeListPartitions> {
      Member<OraCommonListPartition> body;
      Member<OraSubPartitionOption> subPartitionByRangeOrListOrHash;
      /// <summary>
      /// The plain sequence and its lazily created builder coexist; BuildImpl prefers the builder's
      /// output when a builder has been created.
      /// </summary>
      Sequence<OraListPartitionDescription, SqlComma> listPartitionDesc;
      SequenceBuilder<OraListPartitionDescription, SqlComma> listPartitionDescBuilder;

      /// <summary>
      /// Only the three editable members are copied from the origin; Lpar and Rpar are taken from
      /// Origin when BuildImpl calls Copy.
      /// </summary>
      public Builder(OraCompositeListPartitions origin = null)
        : base(origin) {
        if (origin != null) {
          this.body.Value = origin.Body;
          this.subPartitionByRangeOrListOrHash.Value = origin.SubPartitionByRangeOrListOrHash;
          this.listPartitionDesc = origin.ListPartitionDesc;
        }
      }

      public override Int32 TypeId {
        get { return OraConstants.CompositeListPartitions; }
      }

      public OraCommonListPartition Body {
        get { return this.body.Value; }
        set {
          // The throw expression rejects null before SetValue runs, so the stored member keeps its
          // previous value on failure.
          this.body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this);
        }
      }

      public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraCommonListPartition where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        // Passes the field by reference so the member's builder slot inside this Builder is
        // updated in place.
        return GetBuilder(factory, ref this.body);
      }

      public OraCommonListPartition.Builder GetBodyBuilder() {
        return GetBodyBuilder(OraCommonListPartition.Factory);
      }

      public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraCommonListPartition {
        this.body.SetBuilder(builder, this);
      }

      public MemberProxy<OraCommonListPartition> GetBodySlot() {
        // The static lambda returns a reference to the field, letting the proxy read and write the
        // member of the given builder without capturing this.
        return CreateMemberProxy(this, static (builder) => ref builder.body);
      }

      public OraSubPartitionOption SubPartitionByRangeOrListOrHash {
        get { return this.subPartitionByRangeOrListOrHash.Value; }
        set {
          this.subPartitionByRangeOrListOrHash.SetValue(value ?? throw new ArgumentNullException("value", "SubPartitionByRangeOrListOrHash value can't be null."), this);
        }
      }

      public TBuilder GetSubPartitionByRangeOrListOrHashBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraSubPartitionOption where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref this.subPartitionByRangeOrListOrHash);
      }

      public OraSubPartitionOption.Builder GetSubPartitionByRangeOrListOrHashBuilder() {
        return GetSubPartitionByRangeOrListOrHashBuilder(OraSubPartitionOption.Factory);
      }

      public void SetSubPartitionByRangeOrListOrHashBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraSubPartitionOption {
        this.subPartitionByRangeOrListOrHash.SetBuilder(builder, this);
      }

      public MemberProxy<OraSubPartitionOption> GetSubPartitionByRangeOrListOrHashSlot() {
        return CreateMemberProxy(this, static (builder) => ref builder.subPartitionByRangeOrListOrHash);
      }

      public SequenceBuilder<OraListPartitionDescription, SqlComma> ListPartitionDescBuilder {
        // Built from whatever sequence is current at first access; later edits go through this
        // builder.
        get { return listPartitionDescBuilder ?? (listPartitionDescBuilder = CreateSequenceBuilder(this.listPartitionDesc)); }
      }

      public Sequence<OraListPartitionDescription, SqlComma> ListPartitionDesc {
        get { return this.listPartitionDesc; }
        set {
          // Dropping the builder makes the newly assigned sequence win in BuildImpl, instead of
          // output from a builder seeded with the old one.
          this.listPartitionDesc = value;
          this.SetModified();
          this.listPartitionDescBuilder = null;
        }
      }

      /// <summary>
      /// For each member a pending sub-builder's output is preferred over the stored value. With an
      /// origin the result comes from Origin.Copy; without one, OraEmit receives the subpartition
      /// option before the body along with Comments, and a null-argument failure there is turned
      /// into a missing-member exception.
      /// </summary>
      protected override OraCompositeListPartitions BuildImpl() {
        if (Origin != null) {
          return Origin.Copy(this.body.Builder?.Build() ?? this.body.Value, this.subPartitionByRangeOrListOrHash.GetValue(), listPartitionDescBuilder?.Build() ?? this.listPartitionDesc, CopyTrackerToken);
        } else {
          try {
            return OraEmit.Instance.CompositeListPartitions(this.subPartitionByRangeOrListOrHash.GetValue(), this.body.Builder?.Build() ?? this.body.Value, listPartitionDescBuilder?.Build() ?? this.listPartitionDesc, Comments);
          } catch (ArgumentNullException e) {
            throw GetMissingMemberException(e);
          }
        }
      }
    }
  }
}
