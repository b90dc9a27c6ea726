/*
 * Models a Spark SQL row filter statement as an immutable node. In order, it holds the row filter
 * keywords, a function name, the ON keyword, two parentheses and a comma-separated list of column
 * names. Validating constructors reject any null member before storing the six fields, while
 * error-node constructors leave them unset. GetSlot exposes the members in that order, the nested
 * Serializer writes and reads them in the same order, and Copy and Replace rebuild the node
 * through SparkEmit. The mutable Builder collects the row filter, function name and column list,
 * optionally seeded from an existing node, and BuildImpl turns them into a node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
   [Category("DDL Content", true, false)]
   [GrammarElement("ROW FILTER", true, false)]
   public class SparkRowFilterStatement : SparkCompound
   {
      ////<summary>Gets the rowFilter member node.</summary>
      public readonly SparkRowFilter RowFilter;

      ////<summary>Gets the functionName member node.</summary>
      public readonly SqlName FunctionName;

      public readonly SqlKeyword On;

      ////<summary>The opening parenthesis.</summary>
      public readonly SqlPunctuator Lpar;

      ////<summary>The sequence of ColumnName.</summary>
      public readonly Sequence<SqlName, SqlComma> ColumnName;

      ////<summary>The closing parenthesis.</summary>
      public readonly SqlPunctuator Rpar;

      ////<summary>The name of the underlying node class.</summary>
      public new const string NodeName = "RowFilterStatement";

      /// <summary>
      /// Validation runs inside the argument list because a constructor chain allows no statements
      /// before delegating. It either throws or returns true, so rowFilter always passes through.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal SparkRowFilterStatement(SparkRowFilter rowFilter, SqlName functionName, SqlKeyword on, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar) : this((MemberValidation(rowFilter, functionName, on, lpar, columnName, rpar)) ? rowFilter : null, functionName, on, lpar, columnName, rpar, 0) { }

      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(SparkRowFilter rowFilter, SqlName functionName, SqlKeyword on, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar)
      {
         // Members are checked in declaration order, and only the first null is reported. With
         // rowFilter and functionName present but on null, the exception names On.
         string error = (rowFilter == null) ? "RowFilter" : (functionName == null) ? "FunctionName" : (on == null) ? "On" : (lpar == null) ? "Lpar" : (columnName == null) ? "ColumnName" : (rpar == null) ? "Rpar" : null;
         if (error != null) throw new ArgumentNullException(error, @"SparkRowFilterStatement must not contain null members.");
         return true;
      }

      /// <summary>
      /// The int parameter is unused and only picks this non-validating overload. Both the
      /// serializer and the validating constructor above reach it.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SparkRowFilterStatement(SparkRowFilter rowFilter, SqlName functionName, SqlKeyword on, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar, int __filler)
         : base(0)
      {
         RowFilter = rowFilter;
         FunctionName = functionName;
         On = on;
         Lpar = lpar;
         ColumnName = columnName;
         Rpar = rpar;
      }

      [ExcludeFromCodeCoverage]
      internal SparkRowFilterStatement(SparkRowFilter rowFilter, SqlName functionName, SqlKeyword on, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(rowFilter, functionName, on, lpar, columnName, rpar)) ? rowFilter : null, functionName, on, lpar, columnName, rpar) { }

      /// <summary>
      /// This location-carrying variant passes false as the error flag, so the node counts as a
      /// normal node.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SparkRowFilterStatement(ref LocationInfo locationInfo, SparkRowFilter rowFilter, SqlName functionName, SqlKeyword on, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar)
         : base(ref locationInfo, false)
      {
         RowFilter = rowFilter;
         FunctionName = functionName;
         On = on;
         Lpar = lpar;
         ColumnName = columnName;
         Rpar = rpar;
      }

      /// <summary>
      /// These constructors build error nodes whose six members all stay null; the factory uses the
      /// location and text forms.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SparkRowFilterStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
      [ExcludeFromCodeCoverage]
      protected internal SparkRowFilterStatement(Sequence<PlainAtom> text) : base(text) { }
      [ExcludeFromCodeCoverage]
      protected internal SparkRowFilterStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

      [ExcludeFromCodeCoverage]
      protected SparkRowFilterStatement(PlainAtom node) : base(node) { }

      [ExcludeFromCodeCoverage]
      protected override int AstType
      {
         get
         {
            return SparkConstants.RowFilterStatement;
         }
      }

      /// <summary>
      /// Cases follow field order and must agree with SlotCount. Index 4 delegates to the column
      /// sequence's own Fill, because that member is a sequence of names and commas rather than a
      /// single node.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
         switch (index)
         {
            case 0:
               return slot.Fill(RowFilter);
            case 1:
               return slot.Fill(FunctionName);
            case 2:
               return slot.Fill(On);
            case 3:
               return slot.Fill(Lpar);
            case 4:
               return ColumnName.Fill(ref slot);
            case 5:
               return slot.Fill(Rpar);
            default:
               throw new ArgumentException(@"Index out of bounds");
         }
      }

      [ExcludeFromCodeCoverage]
      protected override int SlotCount
      {
         get
         {
            return 6;
         }
      }

      /// <summary>
      /// Created on the first read of Factory and reused afterwards.
      /// </summary>
      private static RowFilterStatementFactory factory = null;
      [ExcludeFromCodeCoverage]
      public static Factory<SparkRowFilterStatement, Builder> Factory
      {
         get
         {
            return factory ?? (factory = new RowFilterStatementFactory());
         }
      }

      [ExcludeFromCodeCoverage]
      public SparkRowFilterStatement Copy(SparkRowFilter rowFilter = null, SqlName functionName = null, Sequence<SqlName, SqlComma> columnName = null, ICopyTrackerTokenSource trackerTokenSource = null)
      {
         // Each optional argument left null falls back to this node's current member, so passing
         // null cannot clear a member, and On and both parentheses are always reused. For example,
         // Copy(functionName: other) keeps RowFilter and ColumnName and swaps only the name.
         SparkRowFilterStatement copy = SparkEmit.Instance.CreateRowFilterStatement(rowFilter ?? RowFilter, functionName ?? FunctionName, On, Lpar, columnName ?? ColumnName, Rpar);
         base.TrackCopy(copy, trackerTokenSource);
         return copy;
      }

      [ExcludeFromCodeCoverage]
      protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
      {
         // All six members, tokens included, pass through the replacer context before a new node
         // is emitted.
         return SparkEmit.Instance.CreateRowFilterStatement(ctx.Apply(RowFilter), ctx.Apply(FunctionName), ctx.Apply(On), ctx.Apply(Lpar), ctx.Apply(ColumnName), ctx.Apply(Rpar));
      }

      /// <premium/>
      [ExcludeFromCodeCoverage]
      private class RowFilterStatementFactory : Factory<SparkRowFilterStatement, Builder>
      {
         protected override SparkRowFilterStatement CreateErrorNode(ref LocationInfo location)
         {
            return new SparkRowFilterStatement(ref location);
         }

         protected override SparkRowFilterStatement CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SparkRowFilterStatement(text);
         }

         public override Builder CreateBuilder(SparkRowFilterStatement node)
         {
            return new Builder(node);
         }
      }

      /// <premium/>
      [ExcludeFromCodeCoverage]
      [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<SparkRowFilterStatement>
      {
         public override long Key
         {
            get
            {
               return uniqueKey;
            }
         }

         protected override void WriteChildren(SparkRowFilterStatement node, Zenletia.Common.Serialization.SerializerContext ctx)
         {
            // The write order is the contract with CreateObject. The single nodes go through
            // ctx.Write and the column list goes through SequenceExt.Serialize, so reading must
            // consume each one in the same position.
            ctx.Write(node.RowFilter);
            ctx.Write(node.FunctionName);
            ctx.Write(node.On);
            ctx.Write(node.Lpar);
            SequenceExt.Serialize(node.ColumnName, ctx);
            ctx.Write(node.Rpar);
         }

         protected override SparkRowFilterStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
         {
            // Arguments are evaluated left to right, so the reads run in the order they were
            // written. The sequence is read by its own Read method, and this overload skips null
            // validation.
            return new SparkRowFilterStatement((SparkRowFilter)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
         }
      }

      /// <premium/>
      [ExcludeFromCodeCoverage]
      public new class Builder : CompoundBuilder<SparkRowFilterStatement>
      {
         /// <summary>
         /// Only the row filter, function name and column list can be set here. BuildImpl reuses On
         /// and the parentheses from Origin through Copy and does not pass them to SparkEmit.
         /// </summary>
         private BaseBuilder.Member<SparkRowFilter> rowFilter;
         private BaseBuilder.Member<SqlName> functionName;
         private Sequence<SqlName, SqlComma> columnName;
         /// <summary>
         /// ColumnNameBuilder creates this lazily from columnName, and BuildImpl prefers its output
         /// over columnName whenever it exists.
         /// </summary>
         private SequenceBuilder<SqlName, SqlComma> columnNameBuilder;

         public Builder(SparkRowFilterStatement origin = null) : base(origin)
         {
            // Seeding from origin lets BuildImpl fall back to the original members for anything
            // that is not set again.
            if (origin != null)
            {
               rowFilter.Value = origin.RowFilter;
               functionName.Value = origin.FunctionName;
               columnName = origin.ColumnName;
            }
         }

         public override int TypeId
         {
            get
            {
               return SparkConstants.RowFilterStatement;
            }
         }

         public SparkRowFilter RowFilter
         {
            get
            {
               return rowFilter.Value;
            }
            set
            {
               // Null is rejected here, so through this setter a member can be replaced but never
               // cleared.
               rowFilter.SetValue(value ?? throw new ArgumentNullException("value", "RowFilter value can't be null."), this);
            }
         }

         ////<summary>Uses a builder for the RowFilter member.</summary>
         ////<typeparam name="TNode">The type of Builder factory.</typeparam>
         public TBuilder GetRowFilterBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SparkRowFilter where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SparkRowFilter, TNode, TBuilder>(factory, ref rowFilter);
         }

         ////<summary>Sets the RowFilter value using a builder as an input.</summary>
         ////<param name="builder">The Object to be used as the member.</param>
         public void SetRowFilterBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkRowFilter
         {
            rowFilter.SetBuilder((IAstBuilder<SparkRowFilter>)builder, this);
         }

         ////<summary>Gets a proxy used to expose the node member with attached builder.</summary>
         public MemberProxy<SparkRowFilter> GetRowFilterSlot()
         {
            // The lambda returns the field by reference, so the proxy works on this builder's own
            // rowFilter member.
            return CreateMemberProxy(this, (Builder builder) => ref builder.rowFilter);
         }

         public SqlName FunctionName
         {
            get
            {
               return functionName.Value;
            }
            set
            {
               functionName.SetValue(value ?? throw new ArgumentNullException("value", "FunctionName value can't be null."), this);
            }
         }

         ////<summary>Uses a builder for the FunctionName member.</summary>
         ////<typeparam name="TNode">The type of Builder factory.</typeparam>
         public TBuilder GetFunctionNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
         {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref functionName);
         }

         ////<summary>Sets the FunctionName value using a builder as an input.</summary>
         ////<param name="builder">The Object to be used as the member.</param>
         public void SetFunctionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
         {
            functionName.SetBuilder((IAstBuilder<SqlName>)builder, this);
         }

         ////<summary>Gets a proxy used to expose the node member with attached builder.</summary>
         public MemberProxy<SqlName> GetFunctionNameSlot()
         {
            return CreateMemberProxy(this, (Builder builder) => ref builder.functionName);
         }

         public SequenceBuilder<SqlName, SqlComma> ColumnNameBuilder
         {
            get
            {
               // Created on first use from the current columnName and cached until the ColumnName
               // setter replaces the list.
               return columnNameBuilder ?? (columnNameBuilder = CreateSequenceBuilder(columnName));
            }
         }

         public Sequence<SqlName, SqlComma> ColumnName
         {
            get
            {
               return columnName;
            }
            set
            {
               // The cached builder must be dropped because BuildImpl prefers its output.
               // Otherwise a builder made from the old list would override the newly assigned one.
               columnName = value;
               SetModified();
               columnNameBuilder = null;
            }
         }

         protected override SparkRowFilterStatement BuildImpl()
         {
            // With an origin, each member takes its attached builder's result if there is one, and
            // the stored value otherwise. Copy then substitutes the origin's own member for any
            // value that is still null.
            if (Origin != null) return Origin.Copy(rowFilter.Builder?.Build() ?? rowFilter.Value, functionName.GetValue(), columnNameBuilder?.Build() ?? columnName, CopyTrackerToken);
            try
            {
               // The arguments put the name before the row filter, unlike the field order. A
               // missing member surfaces as an ArgumentNullException and is rethrown through
               // GetMissingMemberException.
               return SparkEmit.Instance.RowFilterStatement(functionName.GetValue(), rowFilter.Builder?.Build() ?? rowFilter.Value, columnNameBuilder?.Build() ?? columnName, Comments);
            }
            catch (ArgumentNullException ex)
            {
               throw GetMissingMemberException(ex);
            }
         }
      }

      private const long uniqueKey = 638399789602138560L;
   }

}
