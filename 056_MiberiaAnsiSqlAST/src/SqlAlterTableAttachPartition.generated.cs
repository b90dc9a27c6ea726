/*
 * Represents the ATTACH PARTITION action of ALTER TABLE as an immutable node with three ordered
 * children: the ATTACH keyword, the PARTITION keyword and an optional partition name. The
 * validating constructors reject a null keyword before the shared field-assigning constructor
 * runs, while the Serializer rebuilds nodes through the filler constructor without that check.
 * GetSlot, SlotCount, Replace and the Serializer all use the same child order, so a new member has
 * to be placed consistently in each. Copy and the nested Builder let only the partition name
 * change, and when an existing node is edited, both keywords are carried over from it.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST {
/// <summary>
/// Derives from SqlAlterTableAction, so it can appear wherever an ALTER TABLE action is expected.
/// </summary>
public class SqlAlterTableAttachPartition : SqlAlterTableAction {
    public readonly SqlKeyword Attach;
    public readonly SqlKeyword Partition;
    /// <summary>
    /// Optional partition name; an absent value is filled into slot 2 by the Option itself and
    /// written through Option.Serialize.
    /// </summary>
    public readonly Option<SqlName> PartitionName;
    /// <summary>
    /// The new modifier hides the base constant, so code that reads NodeName through
    /// SqlAlterTableAction gets the base value, not this one.
    /// </summary>
    public new const string NodeName = "AlterTableAttachPartition";
    /// <summary>
    /// Cached factory, created on the first read of the Factory property.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key as the identity of this node type in serialized output.
    /// </summary>
    private const long uniqueKey = 639276723485122661L;

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterTableAttachPartition"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal SqlAlterTableAttachPartition(SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName) : this(MemberValidation(attach, partition) ? attach : null, partition, partitionName, 0) {
   }
   /// <summary>
   /// Evaluated inside the constructor's argument list, so it throws before any field is assigned;
   /// on success the caller's ternary passes attach through unchanged.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   private static bool MemberValidation(SqlKeyword attach, SqlKeyword partition) {
      // Attach is checked first, so if both keywords are null the exception names "Attach";
      // PartitionName is never checked.
      string missedMember = attach == null ? "Attach" : partition == null ? "Partition" : null;
      if (missedMember != null) {
         throw new System.ArgumentNullException(missedMember, "SqlAlterTableAttachPartition must not contain null members.");
      }
      return true;
   }

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterTableAttachPartition"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected SqlAlterTableAttachPartition(SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName, int __filler) : base(0) {
      // Assigns without validation; Serializer.CreateObject uses this constructor directly.
      this.Attach = attach;
      this.Partition = partition;
      this.PartitionName = partitionName;
   }

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterTableAttachPartition"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal SqlAlterTableAttachPartition(SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(attach, partition) ? attach : null, partition, partitionName) {
   }

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterTableAttachPartition"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected SqlAlterTableAttachPartition(ref LocationInfo locationInfo, SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName) : base(ref locationInfo, false) {
      // Same assignments as the filler constructor, with the base given the location and isError
      // false.
      this.Attach = attach;
      this.Partition = partition;
      this.PartitionName = partitionName;
   }

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterTableAttachPartition"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected SqlAlterTableAttachPartition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
   }


   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterTableAttachPartition"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected internal SqlAlterTableAttachPartition(Sequence<PlainAtom> text) : base(text) {
   }

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterTableAttachPartition"/>.
   /// </summary> 
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected internal SqlAlterTableAttachPartition(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
   }

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterTableAttachPartition"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected SqlAlterTableAttachPartition(PlainAtom node) : base(node) {
   }


   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override int AstType {
      get {
         // Node kind identifier, matching the value returned by Builder.TypeId.
         return SqlConstants.AlterTableAttachPartition;
      }
   }

   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override int GetSlot(int index, ref Slot slot) {
      // Valid indices are 0 to 2 in declaration order; the optional name fills the slot through
      // Option.Fill.
      switch (index) {
         case 0: return slot.Fill(Attach);
         case 1: return slot.Fill(Partition);
         case 2: return PartitionName.Fill(ref slot);
      default:
         throw new System.ArgumentException("Index out of bounds");
      }
   }

   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override int SlotCount {
      get {
         // Must equal the number of cases handled in GetSlot.
         return 3;
      }
   }

   /// <summary>
   /// Gets an instance of <see cref="SqlAlterTableAttachPartition"/> factory.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public static Factory<SqlAlterTableAttachPartition,SqlAlterTableAttachPartition.Builder> Factory {
      get {
         // Lazily creates the NodeFactory and keeps it in the static field.
         return factory ?? (factory = new NodeFactory());
      }
   }

   /// <summary>
   /// Returns a copy of this <see cref="SqlAlterTableAttachPartition"/> with the specified modifications.
   /// </summary>
   /// <remarks>
   /// Du to immutability of <see cref="SqlAlterTableAttachPartition"/> and memoization of applied transformations, 
   /// in some cases, for example, when <paramref name="partitionName"/> is considered target of transformations, 
   /// this method may return an instance of <see cref="SqlAlterTableAttachPartition"/> that is different 
   /// than the current node, but which contains the most recent version of the target.
   /// </remarks>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public SqlAlterTableAttachPartition Copy(Option<SqlName>? partitionName = default, ICopyTrackerTokenSource trackerTokenSource = default) {
      // Attach and Partition always come from this node. The name is replaced only when the
      // nullable argument HasValue, so Copy() with no arguments reuses the same children, while
      // passing an Option that holds no name produces a node without one.
      var result = SqlEmit.Instance.CreateAlterTableAttachPartition(Attach, Partition, partitionName.HasValue ? partitionName.Value : PartitionName);
      TrackCopy(result, trackerTokenSource);
      return result;
   }

   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override Compound Replace(ReplacerContext ctx) {
      // Applies the replacer context to each of the three children and builds a new node from the
      // results.
      return SqlEmit.Instance.CreateAlterTableAttachPartition(ctx.Apply(this.Attach), ctx.Apply(this.Partition), ctx.Apply(this.PartitionName));
   }

   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   private class NodeFactory : Factory<SqlAlterTableAttachPartition,SqlAlterTableAttachPartition.Builder> {
      protected override SqlAlterTableAttachPartition CreateErrorNode(ref LocationInfo location) {
         // Error node from a location, created with isError true.
         return new SqlAlterTableAttachPartition(ref location);
      }

      protected override SqlAlterTableAttachPartition CreateErrorNode(Sequence<PlainAtom> text) {
         // Error node built from raw text atoms, with no child fields assigned.
         return new SqlAlterTableAttachPartition(text);
      }

      public override Builder CreateBuilder(SqlAlterTableAttachPartition node) {
         return new Builder(node);
      }

   }

   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   [Export(typeof(ISerializerDelegate))]
   internal class Serializer : CompoundSerializer<SqlAlterTableAttachPartition> {
      public override long Key {
         get {
            return uniqueKey;
         }
      }

      protected override void WriteChildren(SqlAlterTableAttachPartition node, SerializerContext ctx) {
         // The write order must match the read order in CreateObject.
         ctx.Write(node.Attach);
         ctx.Write(node.Partition);
         node.PartitionName.Serialize(ctx);
      }

      protected override SqlAlterTableAttachPartition CreateObject(SerializerContext ctx) {
         // Reads the three children in write order and uses the filler constructor, which skips
         // MemberValidation.
         return new SqlAlterTableAttachPartition((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx),0);
      }

   }

   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public class Builder : CompoundBuilder<SqlAlterTableAttachPartition> {
      /// <summary>
      /// Holds either a direct SqlName or a nested builder; BuildImpl prefers the builder's output.
      /// </summary>
      BaseBuilder.Member<SqlName> partitionName;

      /// <summary>
      /// Copies the origin's name only when present; the keywords are not held here and come from
      /// the origin through Copy.
      /// </summary>
      public Builder(SqlAlterTableAttachPartition origin = default) : base(origin) {
         if (origin != null) {
            if (origin.PartitionName.HasValue) {
               this.partitionName.Value = origin.PartitionName.Value;
            }
            
         }
      }
      public override int TypeId {
         get {
            return SqlConstants.AlterTableAttachPartition;
         }
      }
      public SqlName PartitionName {
         get {
            return this.partitionName.Value;
         }
         set {
            this.partitionName.SetValue(value, this);
         }
      }
      public TBuilder GetPartitionNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
         // The member is passed by reference so that GetBuilder can update it in place.
         return ((IBaseBuilder)this).GetBuilder(factory, ref this.partitionName);
      }

      public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
         this.partitionName.SetBuilder(builder, this);
      }

      public MemberProxy<SqlName> GetPartitionNameSlot() {
         // The ref-returning lambda makes the proxy read and write this builder's own field rather
         // than a copy.
         return CreateMemberProxy(this, x => ref x.partitionName);
      }

      protected override SqlAlterTableAttachPartition BuildImpl() {
         if (Origin != null) {
            // With an origin, Copy keeps both keywords. The name, taken from the nested builder if
            // there is one, is wrapped with Option.New, so it always counts as supplied and
            // replaces the origin's name.
            return Origin.Copy(Option.New(this.partitionName.Builder?.Build() ?? this.partitionName.Value), this.CopyTrackerToken);
         }
         try {
            // Without an origin, SqlEmit.Instance builds a fresh node from the name and the
            // builder's comments.
            return SqlEmit.Instance.AlterTableAttachPartition(this.partitionName.Builder?.Build() ?? this.partitionName.Value, this.Comments);
         }
         catch (System.ArgumentNullException e) {
            // Converts the ArgumentNullException raised for a null required member into the
            // builder's missing-member exception.
            throw GetMissingMemberException(e);
         }
      }
   }
}
}
