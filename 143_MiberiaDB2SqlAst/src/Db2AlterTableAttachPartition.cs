/*
 * Represents a DB2 ALTER TABLE ... ATTACH PARTITION ... FROM statement as an immutable syntax-tree
 * node. It holds seven children in a fixed order: the ATTACH and PARTITION keywords and an
 * optional partition name kept by the base class, then a boundary spec, the FROM keyword, the
 * source table name and an optional attach option. GetSlot, Replace and the serializer all walk
 * the children in that same order. The internal constructors reject null required members before
 * the base constructor runs. Error constructors make placeholder nodes, and the nested Builder
 * edits the four non-keyword members and produces a new node through Db2Emit or through Copy of
 * the node it started from.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

#pragma warning disable 219 // 219: unused variable

namespace Miberia.DB2.Sql.Ast
{
   /// <summary>
   /// ALTER TABLE ... ATTACH PARTITION ... FROM ... with boundaries and
   /// an optional attach option.
   /// </summary>
   public class Db2AlterTableAttachPartition : SqlAlterTableAttachPartition, IDb2Ast
   {
      public readonly Db2BoundarySpec BoundarySpec;
      public readonly SqlKeyword From;
      public readonly SqlName TableName;
      public readonly Option<Db2AttachOption> OptionValue;

      public const string NodeName = "AlterTableAttachPartition";

      private static readonly Nil InitToken;
      private static NodeFactory factory;
      private const long uniqueKey = 639276723739994623L;

      [ExcludeFromCodeCoverage]
      internal Db2AlterTableAttachPartition(SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName, Db2BoundarySpec boundarySpec, SqlKeyword from, SqlName tableName, Option<Db2AttachOption> optionValue)
         : this(MemberValidation(attach, partition, boundarySpec, from, tableName) ? attach : null, partition, partitionName, boundarySpec, from, tableName, optionValue, 0)
      {
      }

      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(SqlKeyword attach, SqlKeyword partition, Db2BoundarySpec boundarySpec, SqlKeyword from, SqlName tableName)
      {
         // The checks run in declaration order and only the first null is reported. For example,
         // if both partition and from are null, the exception names "Partition". The partition
         // name and attach option are Options and are not checked here.
         string missing = attach == null ? "Attach"
            : partition == null ? "Partition"
            : boundarySpec == null ? "BoundarySpec"
            : from == null ? "From"
            : tableName == null ? "TableName"
            : null;
         if (missing != null)
         {
            throw new ArgumentNullException(missing, "Db2AlterTableAttachPartition must not contain null members.");
         }
         return true;
      }

      [ExcludeFromCodeCoverage]
      protected Db2AlterTableAttachPartition(SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName, Db2BoundarySpec boundarySpec, SqlKeyword from, SqlName tableName, Option<Db2AttachOption> optionValue, int __filler)
         : base(attach, partition, partitionName, 0)
      {
         // Reads the static token that the static constructor sets from Db2LanguageServices. Every
         // instance constructor repeats this read.
         _ = InitToken;
         BoundarySpec = boundarySpec;
         From = from;
         TableName = tableName;
         OptionValue = optionValue;
      }

      [ExcludeFromCodeCoverage]
      internal Db2AlterTableAttachPartition(SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName, Db2BoundarySpec boundarySpec, SqlKeyword from, SqlName tableName, Option<Db2AttachOption> optionValue, ref LocationInfo locationInfo)
         : this(ref locationInfo, MemberValidation(attach, partition, boundarySpec, from, tableName) ? attach : null, partition, partitionName, boundarySpec, from, tableName, optionValue)
      {
      }

      [ExcludeFromCodeCoverage]
      protected Db2AlterTableAttachPartition(ref LocationInfo locationInfo, SqlKeyword attach, SqlKeyword partition, Option<SqlName> partitionName, Db2BoundarySpec boundarySpec, SqlKeyword from, SqlName tableName, Option<Db2AttachOption> optionValue)
         : base(ref locationInfo, attach, partition, partitionName)
      {
         _ = InitToken;
         BoundarySpec = boundarySpec;
         From = from;
         TableName = tableName;
         OptionValue = optionValue;
      }

      [ExcludeFromCodeCoverage]
      protected Db2AlterTableAttachPartition(ref LocationInfo locationInfo, bool isError)
         : base(ref locationInfo, isError)
      {
         _ = InitToken;
      }

      [ExcludeFromCodeCoverage]
      protected internal Db2AlterTableAttachPartition(Sequence<PlainAtom> text)
         : base(text)
      {
         _ = InitToken;
      }

      [ExcludeFromCodeCoverage]
      protected internal Db2AlterTableAttachPartition(ref LocationInfo locationInfo)
         : base(ref locationInfo, true)
      {
         _ = InitToken;
      }

      [ExcludeFromCodeCoverage]
      protected Db2AlterTableAttachPartition(PlainAtom node)
         : base(node)
      {
         _ = InitToken;
      }

      static Db2AlterTableAttachPartition()
      {
         // Reading Db2LanguageServices.InitToken makes Db2LanguageServices initialize its static
         // state before any node of this type is created.
         InitToken = Db2LanguageServices.InitToken;
      }

      [ExcludeFromCodeCoverage]
      protected override int AstType => Db2Constants.AlterTableAttachPartition;

      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
         // Index order must match SlotCount, Replace and the serializer's WriteChildren. Optional
         // members fill the slot through their Option, so an absent partition name or attach
         // option is handled by Option.Fill rather than slot.Fill. Any index outside 0 to 6
         // throws.
         switch (index)
         {
            case 0:
               return slot.Fill(Attach);
            case 1:
               return slot.Fill(this.Partition);
            case 2:
               return PartitionName.Fill(ref slot);
            case 3:
               return slot.Fill(BoundarySpec);
            case 4:
               return slot.Fill(From);
            case 5:
               return slot.Fill(TableName);
            case 6:
               return OptionValue.Fill(ref slot);
            default:
               throw new ArgumentException("Index out of bounds");
         }
      }

      [ExcludeFromCodeCoverage]
      protected override int SlotCount => 7;

      [ExcludeFromCodeCoverage]
      public static Factory<Db2AlterTableAttachPartition, Builder> Factory => factory ?? (factory = new NodeFactory());

      [ExcludeFromCodeCoverage]
      public Db2AlterTableAttachPartition Copy(Option<SqlName>? partitionName = default, Db2BoundarySpec boundarySpec = null, SqlName tableName = null, Option<Db2AttachOption>? optionValue = default, ICopyTrackerTokenSource trackerTokenSource = null)
      {
         // Attach, Partition and From always come from this node. The nullable Option parameters
         // separate "not given" (null, keep the current value) from a given Option, so a caller
         // can pass an empty Option to drop the partition name. Reference parameters use ??, so
         // passing null keeps the current child. For example, Copy(tableName: t) keeps every
         // member except the table name.
         Db2AlterTableAttachPartition copy = Db2Emit.Instance.CreateAlterTableAttachPartition(
            Attach,
            this.Partition,
            partitionName.HasValue ? partitionName.Value : PartitionName,
            boundarySpec ?? BoundarySpec,
            From,
            tableName ?? TableName,
            optionValue.HasValue ? optionValue.Value : OptionValue);
         // Registers the new node as a copy of this one, using the optional tracker token source.
         TrackCopy(copy, trackerTokenSource);
         return copy;
      }

      [ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx)
      {
         // Applies the replacer context to every child in slot order and builds a fresh node from
         // the results. Optional children go through the Option overload of Apply.
         return Db2Emit.Instance.CreateAlterTableAttachPartition(
            ctx.Apply<SqlKeyword>(Attach),
            ctx.Apply<SqlKeyword>(this.Partition),
            ctx.Apply<SqlName>(PartitionName),
            ctx.Apply<Db2BoundarySpec>(BoundarySpec),
            ctx.Apply<SqlKeyword>(From),
            ctx.Apply<SqlName>(TableName),
            ctx.Apply<Db2AttachOption>(OptionValue));
      }

      [ExcludeFromCodeCoverage]
      public override LanguageServices Services => Db2LanguageServices.Instance;

      [ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<Db2AlterTableAttachPartition, Builder>
      {
         protected override Db2AlterTableAttachPartition CreateErrorNode(ref LocationInfo location)
         {
            return new Db2AlterTableAttachPartition(ref location);
         }

         protected override Db2AlterTableAttachPartition CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new Db2AlterTableAttachPartition(text);
         }

         public override Builder CreateBuilder(Db2AlterTableAttachPartition node)
         {
            return new Builder(node);
         }
      }

      [ExcludeFromCodeCoverage]
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : Compound.CompoundSerializer<Db2AlterTableAttachPartition>
      {
         /// <summary>
         /// Identifies this node type in serialized data, so it must stay stable for previously
         /// written data to be read back.
         /// </summary>
         public override long Key => uniqueKey;

         protected override void WriteChildren(Db2AlterTableAttachPartition node, SerializerContext ctx)
         {
            // Write order must exactly match the read order in CreateObject. Optional members
            // serialize themselves, so an absent value is still written in its place.
            ctx.Write<SqlKeyword>(node.Attach);
            ctx.Write<SqlKeyword>(node.Partition);
            node.PartitionName.Serialize(ctx);
            ctx.Write<Db2BoundarySpec>(node.BoundarySpec);
            ctx.Write<SqlKeyword>(node.From);
            ctx.Write<SqlName>(node.TableName);
            node.OptionValue.Serialize(ctx);
         }

         protected override Db2AlterTableAttachPartition CreateObject(SerializerContext ctx)
         {
            // Arguments are evaluated left to right, so each ctx.Read lines up with the matching
            // write. The final 0 selects the unvalidated constructor.
            return new Db2AlterTableAttachPartition(
               (SqlKeyword)ctx.Read(),
               (SqlKeyword)ctx.Read(),
               Option<SqlName>.Read(ctx),
               (Db2BoundarySpec)ctx.Read(),
               (SqlKeyword)ctx.Read(),
               (SqlName)ctx.Read(),
               Option<Db2AttachOption>.Read(ctx),
               0);
         }
      }

      [ExcludeFromCodeCoverage]
      public class Builder : CompoundBuilder<Db2AlterTableAttachPartition>
      {
         /// <summary>
         /// Only these four members are editable. The ATTACH, PARTITION and FROM keywords are not
         /// held here; they come from the origin through Copy or are left to Db2Emit.
         /// </summary>
         private BaseBuilder.Member<SqlName> partitionName;
         private BaseBuilder.Member<Db2BoundarySpec> boundarySpec;
         private BaseBuilder.Member<SqlName> tableName;
         private BaseBuilder.Member<Db2AttachOption> optionValue;

         public Builder(Db2AlterTableAttachPartition origin = null)
            : base(origin)
         {
            // Required members are copied directly. Optional ones are copied only when present, so
            // an absent value leaves the builder member unset.
            if (origin != null)
            {
               if (origin.PartitionName.HasValue)
               {
                  partitionName.Value = origin.PartitionName.Value;
               }
               boundarySpec.Value = origin.BoundarySpec;
               tableName.Value = origin.TableName;
               if (origin.OptionValue.HasValue)
               {
                  optionValue.Value = origin.OptionValue.Value;
               }
            }
         }

         public override int TypeId => Db2Constants.AlterTableAttachPartition;

         public SqlName PartitionName
         {
            get => partitionName.Value;
            // Null is accepted because the partition name is optional.
            set => partitionName.SetValue(value, this);
         }

         public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            // Returns a nested builder for the partition name from the given factory, tied to this
            // builder's member slot.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref partitionName);
         }

         public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
         {
            partitionName.SetBuilder((IAstBuilder<SqlName>)builder, this);
         }

         public MemberProxy<SqlName> GetPartitionNameSlot()
         {
            // The proxy reaches the member through a ref-returning lambda, so edits through it
            // change this builder's field and not a copy of the struct.
            return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, b => ref b.partitionName);
         }

         public Db2BoundarySpec BoundarySpec
         {
            get => boundarySpec.Value;
            // BoundarySpec is required, so null is rejected at assignment instead of at build
            // time.
            set => boundarySpec.SetValue(value ?? throw new ArgumentNullException(nameof(value), "BoundarySpec value can't be null."), this);
         }

         public TBuilder GetBoundarySpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Db2BoundarySpec
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Db2BoundarySpec, TNode, TBuilder>(factory, ref boundarySpec);
         }

         public Db2BoundarySpec.Builder GetBoundarySpecBuilder()
         {
            // Convenience overload that uses the default Db2BoundarySpec factory and builder.
            return GetBoundarySpecBuilder<Db2BoundarySpec, Db2BoundarySpec.Builder>(Db2BoundarySpec.Factory);
         }

         public void SetBoundarySpecBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : Db2BoundarySpec
         {
            boundarySpec.SetBuilder((IAstBuilder<Db2BoundarySpec>)builder, this);
         }

         public MemberProxy<Db2BoundarySpec> GetBoundarySpecSlot()
         {
            return BaseBuilder.CreateMemberProxy<Builder, Db2BoundarySpec>(this, b => ref b.boundarySpec);
         }

         public SqlName TableName
         {
            get => tableName.Value;
            // TableName is required and, like BoundarySpec, rejects null at assignment.
            set => tableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableName value can't be null."), this);
         }

         public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref tableName);
         }

         public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
         {
            tableName.SetBuilder((IAstBuilder<SqlName>)builder, this);
         }

         public MemberProxy<SqlName> GetTableNameSlot()
         {
            return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, b => ref b.tableName);
         }

         public Db2AttachOption OptionValue
         {
            get => optionValue.Value;
            // Null is accepted because the attach option is optional.
            set => optionValue.SetValue(value, this);
         }

         public TBuilder GetOptionValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Db2AttachOption
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Db2AttachOption, TNode, TBuilder>(factory, ref optionValue);
         }

         public Db2AttachOption.Builder GetOptionValueBuilder()
         {
            // Convenience overload that uses the default Db2AttachOption factory and builder.
            return GetOptionValueBuilder<Db2AttachOption, Db2AttachOption.Builder>(Db2AttachOption.Factory);
         }

         public void SetOptionValueBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : Db2AttachOption
         {
            optionValue.SetBuilder((IAstBuilder<Db2AttachOption>)builder, this);
         }

         public MemberProxy<Db2AttachOption> GetOptionValueSlot()
         {
            return BaseBuilder.CreateMemberProxy<Builder, Db2AttachOption>(this, b => ref b.optionValue);
         }

         protected override Db2AlterTableAttachPartition BuildImpl()
         {
            // When editing an existing node, Copy keeps its keywords and location tracking. A
            // nested builder takes precedence over a plain value. Both optional members are
            // wrapped with Option.New, so Copy's "not given" case never applies and the builder's
            // state replaces the origin's.
            if (Origin != null)
            {
               return Origin.Copy(
                  Option.New<SqlName>(partitionName.Builder?.Build() ?? partitionName.Value),
                  boundarySpec.GetValue(),
                  tableName.GetValue(),
                  Option.New<Db2AttachOption>(optionValue.Builder?.Build() ?? optionValue.Value),
                  CopyTrackerToken);
            }
            // Without an origin, a new node is emitted from the builder's members. A missing
            // required member surfaces as an ArgumentNullException, which is converted into the
            // builder's missing-member exception.
            try
            {
               return Db2Emit.Instance.AlterTableAttachPartition(
                  boundarySpec.GetValue(),
                  tableName.GetValue(),
                  partitionName.Builder?.Build() ?? partitionName.Value,
                  optionValue.Builder?.Build() ?? optionValue.Value,
                  Comments);
            }
            catch (ArgumentNullException ex)
            {
               throw GetMissingMemberException(ex);
            }
         }
      }
   }
}
