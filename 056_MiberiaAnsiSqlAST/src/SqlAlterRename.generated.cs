/*
 * Represents the RENAME action of an ALTER statement as an immutable syntax node with five ordered
 * children: the RENAME keyword, an optional element keyword, an optional source name, the TO
 * keyword and a comma-separated list of target names. The validating constructors reject null
 * required members before the shared field-assigning constructor runs. GetSlot, SlotCount, the
 * Serializer and Replace all walk the children in that same order, so a new member has to be added
 * to each of them at the same position. Changes go through Copy or the nested Builder, which both
 * produce a new node through SqlEmit rather than altering this one.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST {
    /// <summary>
    /// Implements ISqlAlterStatementAction, the same interface SqlAlterTableAction implements, so
    /// it can stand as the action part of an ALTER statement.
    /// </summary>
    [Category("DDL Content")]
    [GrammarElement("RENAME")]
    public class SqlAlterRename : SqlCompound, ISqlAlterStatementAction {
    ///<summary>
    ///REFERENCES
    ///   Snow => <a href="https://docs.snowflake.com/en/sql-reference/sql/alter-table-column#column-renaming">ALTER TABLE … RENAME COLUMN</a>
    /// </summary>
    public readonly SqlKeyword Rename;
    /// <summary>
    /// Optional element keyword; GetSlot, the Serializer and the Builder test or delegate to the
    /// Option rather than checking for null.
    /// </summary>
    public readonly Option<SqlAlterRenameElementKeyword> Column;
    /// <summary>
    /// Optional source name, filled into slot 2 and copied into the Builder only when HasValue is
    /// true.
    /// </summary>
    public readonly Option<SqlName> SourceColumnName;
    public readonly SqlKeyword To;
    /// <summary>
    /// Required list of target names separated by commas; MemberValidation rejects a null sequence,
    /// and Copy treats a null argument as "keep the current list".
    /// </summary>
    public readonly Sequence<SqlName,SqlComma> TargetColumnName;
    public const string NodeName = "AlterRename";
    /// <summary>
    /// Cached factory, created on the first read of the Factory property.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key as the identity of this node type in serialized output.
    /// </summary>
    private const long uniqueKey = 639276723485120518L;

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterRename"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal SqlAlterRename(SqlKeyword rename, Option<SqlAlterRenameElementKeyword> column, Option<SqlName> sourceColumnName, SqlKeyword to, Sequence<SqlName,SqlComma> targetColumnName) : this(MemberValidation(rename, to, targetColumnName) ? rename : null, column, sourceColumnName, to, targetColumnName, 0) {
   }
   /// <summary>
   /// Runs inside the constructor's argument list, so the check happens before the chained
   /// constructor assigns any field; the caller's ternary only ever sees true and passes rename
   /// through unchanged.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   private static bool MemberValidation(SqlKeyword rename, SqlKeyword to, Sequence<SqlName,SqlComma> targetColumnName) {
      // Checks in the order Rename, To, TargetColumnName and reports only the first null one; with
      // both To and TargetColumnName null, the exception names "To". Column and SourceColumnName
      // are not checked because they are Option values.
      string missedMember = rename == null ? "Rename" : to == null ? "To" : targetColumnName == null ? "TargetColumnName" : null;
      if (missedMember != null) {
         throw new System.ArgumentNullException(missedMember, "SqlAlterRename must not contain null members.");
      }
      return true;
   }

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterRename"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected SqlAlterRename(SqlKeyword rename, Option<SqlAlterRenameElementKeyword> column, Option<SqlName> sourceColumnName, SqlKeyword to, Sequence<SqlName,SqlComma> targetColumnName, int __filler) : base(0) {
      // Assigns without validation; Serializer.CreateObject calls this constructor directly, so
      // deserialized nodes do not pass through MemberValidation.
      this.Rename = rename;
      this.Column = column;
      this.SourceColumnName = sourceColumnName;
      this.To = to;
      this.TargetColumnName = targetColumnName;
   }

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterRename"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal SqlAlterRename(SqlKeyword rename, Option<SqlAlterRenameElementKeyword> column, Option<SqlName> sourceColumnName, SqlKeyword to, Sequence<SqlName,SqlComma> targetColumnName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(rename, to, targetColumnName) ? rename : null, column, sourceColumnName, to, targetColumnName) {
   }

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterRename"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected SqlAlterRename(ref LocationInfo locationInfo, SqlKeyword rename, Option<SqlAlterRenameElementKeyword> column, Option<SqlName> sourceColumnName, SqlKeyword to, Sequence<SqlName,SqlComma> targetColumnName) : base(ref locationInfo, false) {
      // Same assignments as the filler constructor, but the base receives the location with
      // isError false, marking a well-formed node.
      this.Rename = rename;
      this.Column = column;
      this.SourceColumnName = sourceColumnName;
      this.To = to;
      this.TargetColumnName = targetColumnName;
   }

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterRename"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected SqlAlterRename(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
   }


   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterRename"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected internal SqlAlterRename(Sequence<PlainAtom> text) : base(text) {
   }

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterRename"/>.
   /// </summary> 
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected internal SqlAlterRename(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
   }

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterRename"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected SqlAlterRename(PlainAtom node) : base(node) {
   }


   /// <summary>
   /// Node kind identifier; Builder.TypeId returns the same SqlConstants value, so both sides agree
   /// on the type.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override int AstType {
      get {
         return SqlConstants.AlterRename;
      }
   }

   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override int GetSlot(int index, ref Slot slot) {
      // Maps slot indices to children in declaration order; optional and sequence members fill the
      // slot themselves, so an absent Option is handled inside Option.Fill.
      switch (index) {
         case 0: return slot.Fill(Rename);
         case 1: return Column.Fill(ref slot);
         case 2: return SourceColumnName.Fill(ref slot);
         case 3: return slot.Fill(To);
         case 4: return TargetColumnName.Fill(ref slot);
      default:
         // Any index outside 0 to 4 throws ArgumentException.
         throw new System.ArgumentException("Index out of bounds");
      }
   }

   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override int SlotCount {
      get {
         // Must equal the number of cases handled in GetSlot.
         return 5;
      }
   }

   /// <summary>
   /// Gets an instance of <see cref="SqlAlterRename"/> factory.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public static Factory<SqlAlterRename,SqlAlterRename.Builder> Factory {
      get {
         // Lazily creates the NodeFactory and keeps it in the static field for later calls.
         return factory ?? (factory = new NodeFactory());
      }
   }

   /// <summary>
   /// Returns a copy of this <see cref="SqlAlterRename"/> with the specified modifications.
   /// </summary>
   /// <remarks>
   /// Du to immutability of <see cref="SqlAlterRename"/> and memoization of applied transformations, 
   /// in some cases, for example, when <paramref name="column"/>, <paramref name="sourceColumnName"/> and <paramref name="targetColumnName"/> are considered targets of transformations, 
   /// this method may return an instance of <see cref="SqlAlterRename"/> that is different 
   /// than the current node, but which contains the most recent version of the target.
   /// </remarks>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public SqlAlterRename Copy(Option<SqlAlterRenameElementKeyword>? column = default, Option<SqlName>? sourceColumnName = default, Sequence<SqlName,SqlComma> targetColumnName = default, ICopyTrackerTokenSource trackerTokenSource = default) {
      // Rename and To always come from this node. Every other member is replaced only when
      // supplied: a nullable Option counts as supplied when HasValue is true, and a non-null
      // sequence replaces TargetColumnName. For example, Copy(sourceColumnName: Option.New(n))
      // keeps Column and the targets and swaps only the source name.
      var result = SqlEmit.Instance.CreateAlterRename(Rename, column.HasValue ? column.Value : Column, sourceColumnName.HasValue ? sourceColumnName.Value : SourceColumnName, To, targetColumnName != null ? targetColumnName : TargetColumnName);
      TrackCopy(result, trackerTokenSource);
      return result;
   }

   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override Compound Replace(ReplacerContext ctx) {
      // Applies the replacer context to every child, including both keywords, and builds a new
      // node from the results in slot order.
      return SqlEmit.Instance.CreateAlterRename(ctx.Apply(this.Rename), ctx.Apply(this.Column), ctx.Apply(this.SourceColumnName), ctx.Apply(this.To), ctx.Apply(this.TargetColumnName));
   }

   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   private class NodeFactory : Factory<SqlAlterRename,SqlAlterRename.Builder> {
      protected override SqlAlterRename CreateErrorNode(ref LocationInfo location) {
         // Error nodes built from a location go through the constructor that passes isError true
         // to the base.
         return new SqlAlterRename(ref location);
      }

      protected override SqlAlterRename CreateErrorNode(Sequence<PlainAtom> text) {
         // Error node built from raw text atoms; none of the child fields are assigned.
         return new SqlAlterRename(text);
      }

      public override Builder CreateBuilder(SqlAlterRename node) {
         return new Builder(node);
      }

   }

   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   [Export(typeof(ISerializerDelegate))]
   internal class Serializer : CompoundSerializer<SqlAlterRename> {
      public override long Key {
         get {
            return uniqueKey;
         }
      }

      /// <summary>
      /// Writes the children in slot order; CreateObject must read them back in exactly the same
      /// order and types, or the fields would be misassigned.
      /// </summary>
      protected override void WriteChildren(SqlAlterRename node, SerializerContext ctx) {
         ctx.Write(node.Rename);
         node.Column.Serialize(ctx);
         node.SourceColumnName.Serialize(ctx);
         ctx.Write(node.To);
         node.TargetColumnName.Serialize(ctx);
      }

      protected override SqlAlterRename CreateObject(SerializerContext ctx) {
         // Reads the five children in write order and uses the filler constructor, so
         // MemberValidation is not run on deserialized data.
         return new SqlAlterRename((SqlKeyword)ctx.Read(), Option<SqlAlterRenameElementKeyword>.Read(ctx), Option<SqlName>.Read(ctx), (SqlKeyword)ctx.Read(), Sequence<SqlName,SqlComma>.Read(ctx),0);
      }

   }

   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public class Builder : CompoundBuilder<SqlAlterRename> {
      /// <summary>
      /// Plain reference for the element keyword: null means absent, because the Builder does not
      /// wrap it in an Option.
      /// </summary>
      SqlAlterRenameElementKeyword column;
      /// <summary>
      /// Member holder that keeps either a direct SqlName value or a nested builder; BuildImpl
      /// prefers the nested builder's result.
      /// </summary>
      BaseBuilder.Member<SqlName> sourceColumnName;
      Sequence<SqlName,SqlComma> targetColumnName;
      /// <summary>
      /// Created lazily from targetColumnName by TargetColumnNameBuilder; when present, its Build
      /// result overrides targetColumnName.
      /// </summary>
      SequenceBuilder<SqlName,SqlComma> targetColumnNameBuilder;

      /// <summary>
      /// With an origin, copies its optional members only when they are present, and its target
      /// list as is; the keywords stay on the origin and BuildImpl reuses them through Copy.
      /// </summary>
      public Builder(SqlAlterRename origin = default) : base(origin) {
         if (origin != null) {
            if (origin.Column.HasValue) {
               this.column = origin.Column.Value;
            }
            
            if (origin.SourceColumnName.HasValue) {
               this.sourceColumnName.Value = origin.SourceColumnName.Value;
            }
            
            this.targetColumnName = origin.TargetColumnName;
         }
      }
      public override int TypeId {
         get {
            return SqlConstants.AlterRename;
         }
      }
      public SqlAlterRenameElementKeyword Column {
         get {
            return this.column;
         }
         set {
            this.column = value;
            this.SetModified();
         }
      }
      public SqlName SourceColumnName {
         get {
            return this.sourceColumnName.Value;
         }
         set {
            this.sourceColumnName.SetValue(value, this);
         }
      }
      public TBuilder GetSourceColumnNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
         return ((IBaseBuilder)this).GetBuilder(factory, ref this.sourceColumnName);
      }

      public void SetSourceColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
         this.sourceColumnName.SetBuilder(builder, this);
      }

      public MemberProxy<SqlName> GetSourceColumnNameSlot() {
         return CreateMemberProxy(this, x => ref x.sourceColumnName);
      }

      public SequenceBuilder<SqlName,SqlComma> TargetColumnNameBuilder {
         get {
            // The first read creates a sequence builder seeded with the current targetColumnName
            // and caches it, so later reads return the same instance.
            return this.targetColumnNameBuilder ?? (this.targetColumnNameBuilder = CreateSequenceBuilder<SqlName,SqlComma>(this.targetColumnName));
         }
      }
      public Sequence<SqlName,SqlComma> TargetColumnName {
         get {
            return this.targetColumnName;
         }
         set {
            this.targetColumnName = value;
            this.SetModified();
            // Drops any cached sequence builder so that BuildImpl uses the sequence just assigned
            // instead of edits made earlier through TargetColumnNameBuilder.
            this.targetColumnNameBuilder = null;
         }
      }

      protected override SqlAlterRename BuildImpl() {
         if (Origin != null) {
            // With an origin, the node is produced by Origin.Copy, so RENAME and TO come from the
            // origin. Nested builders win over stored values, and a null targetColumnName with no
            // sequence builder makes Copy keep the origin's list.
            return Origin.Copy(this.column, Option.New(this.sourceColumnName.Builder?.Build() ?? this.sourceColumnName.Value), this.targetColumnNameBuilder?.Build() ?? this.targetColumnName, this.CopyTrackerToken);
         }
         try {
            // Without an origin, SqlEmit.Instance.AlterRename builds a fresh node from the
            // builder's values and comments.
            return SqlEmit.Instance.AlterRename(this.column, this.sourceColumnName.Builder?.Build() ?? this.sourceColumnName.Value, this.targetColumnNameBuilder?.Build() ?? this.targetColumnName, this.Comments);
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
