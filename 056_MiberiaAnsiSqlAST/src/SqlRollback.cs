/*
 * Represents a rollback statement node with three parts: a required keyword, an optional
 * work-or-transaction keyword and a sequence of rollback options. Construction requires the
 * keyword and the options sequence to be non-null, while the optional keyword may be absent. The
 * node reports a grammar element string and an element kind, both derived from the optional
 * keyword, and tags itself as a TRANSACTION code unit. The Builder keeps editable copies of the
 * optional keyword and the options. It turns them back into a node either as a copy of its origin
 * or through SqlEmit.
 */
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    [Category("Statement - Transaction", true, false)]
    public class SqlRollback : SqlTransactionControlLanguage, IDynamicGrammarElement, ISqlCodeUnit
    {
      public readonly SqlKeyword Rollback;
      /// <summary>
      /// May be empty: GetGrammarElement, GetElementKind, slot 1 and the serializer all handle the
      /// case with no value.
      /// </summary>
      public readonly Option<SqlWorkTransactionKeyword> WorkOrTransaction;
      public readonly Sequence<ISqlRollbackOption> Options;
      public new const string NodeName = "Rollback";
      private static NodeFactory factory;
      private const long uniqueKey = 639276723486379025;

      public string CodeUnitCategory { get => "TRANSACTION"; }

      /// <summary>
      /// Without the optional keyword the result is just ROLLBACK. With it, the keyword's text is
      /// upper-cased with the invariant culture and appended, so the text tran gives "ROLLBACK
      /// TRAN".
      /// </summary>
      public string GetGrammarElement(IElementsContext elementsContext)
      {
        if (!this.WorkOrTransaction.HasValue)
          return "ROLLBACK";
        return "ROLLBACK " + this.WorkOrTransaction.Value.Text.ToUpperInvariant();
      }

      /// <summary>
      /// Transaction and Tran both map to RollbackTransaction, and Work maps to RollbackWork. An
      /// absent keyword or any other kind falls back to Rollback.
      /// </summary>
      public ElementKind GetElementKind()
      {
        if (!this.WorkOrTransaction.HasValue)
          return ElementKind.Rollback;
        switch ((WorkTransaction) this.WorkOrTransaction.Value.Kind)
        {
          case WorkTransaction.Transaction:
          case WorkTransaction.Tran:
            return ElementKind.RollbackTransaction;
          case WorkTransaction.Work:
            return ElementKind.RollbackWork;
          default:
            return ElementKind.Rollback;
        }
      }

      /// <summary>
      /// Validates before delegating, so a null keyword or a null options sequence throws
      /// ArgumentNullException naming that field. workOrTransaction is not checked.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal SqlRollback(
        SqlKeyword rollback,
        Option<SqlWorkTransactionKeyword> workOrTransaction,
        Sequence<ISqlRollbackOption> options)
        : this(SqlRollback.MemberValidation(rollback, options) ? rollback : (SqlKeyword) null, workOrTransaction, options, 0)
      {
      }

      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(
        SqlKeyword rollback,
        Sequence<ISqlRollbackOption> options)
      {
        // Rollback is checked first, so when both are null the reported name is Rollback.
        string argumentName = rollback == null ? "Rollback" : (options == null ? nameof (Options) : (string) null);
        if (argumentName != null)
          throw new ArgumentNullException(argumentName, "SqlRollback must not contain null members.");
        return true;
      }

      /// <summary>
      /// Performs no validation; Serializer.CreateObject relies on this overload.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SqlRollback(
        SqlKeyword rollback,
        Option<SqlWorkTransactionKeyword> workOrTransaction,
        Sequence<ISqlRollbackOption> options,
        int __filler)
        : base(0)
      {
        this.Rollback = rollback;
        this.WorkOrTransaction = workOrTransaction;
        this.Options = options;
      }

      /// <summary>
      /// Validates like the plain constructor, but also records the source location and passes
      /// false as the error flag.
      /// </summary>
      [ExcludeFromCodeCoverage]
      internal SqlRollback(
        SqlKeyword rollback,
        Option<SqlWorkTransactionKeyword> workOrTransaction,
        Sequence<ISqlRollbackOption> options,
        ref LocationInfo locationInfo)
        : this(ref locationInfo, SqlRollback.MemberValidation(rollback, options) ? rollback : (SqlKeyword) null, workOrTransaction, options)
      {
      }

      [ExcludeFromCodeCoverage]
      protected SqlRollback(
        ref LocationInfo locationInfo,
        SqlKeyword rollback,
        Option<SqlWorkTransactionKeyword> workOrTransaction,
        Sequence<ISqlRollbackOption> options)
        : base(ref locationInfo, false)
      {
        this.Rollback = rollback;
        this.WorkOrTransaction = workOrTransaction;
        this.Options = options;
      }

      /// <summary>
      /// Error-node form: the base receives only the location and the flag, so Rollback and Options
      /// stay null.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SqlRollback(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
      {
      }

      [ExcludeFromCodeCoverage]
      protected internal SqlRollback(Sequence<PlainAtom> text)
        : base(text)
      {
      }

      [ExcludeFromCodeCoverage]
      protected internal SqlRollback(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
      {
      }

      [ExcludeFromCodeCoverage]
      protected SqlRollback(PlainAtom node)
        : base(node)
      {
      }

      [ExcludeFromCodeCoverage]
      protected override int AstType => SqlConstants.Rollback;

      /// <summary>
      /// Slot order is Rollback, then the optional keyword, then the options. Slots 1 and 2 are
      /// filled by the Option and Sequence helpers rather than by slot.Fill.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
        switch (index)
        {
          case 0:
            return slot.Fill((Atom) this.Rollback);
          case 1:
            return this.WorkOrTransaction.Fill<SqlWorkTransactionKeyword>(ref slot);
          case 2:
            return this.Options.Fill<ISqlRollbackOption>(ref slot);
          default:
            throw new ArgumentException("Index out of bounds");
        }
      }

      [ExcludeFromCodeCoverage]
      protected override int SlotCount => 3;

      [ExcludeFromCodeCoverage]
      public static Factory<SqlRollback, SqlRollback.Builder> Factory => SqlRollback.factory ?? (SqlRollback.factory = (SqlRollback.NodeFactory) new SqlRollback.NodeFactory());

      /// <summary>
      /// Only the optional keyword and the options can be overridden; the Rollback keyword is
      /// always reused. Leaving workOrTransaction or options null keeps the current value. Because
      /// workOrTransaction is a nullable Option, a caller can still pass an explicit Option for the
      /// keyword.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public SqlRollback Copy(
        Option<SqlWorkTransactionKeyword>? workOrTransaction = null,
        Sequence<ISqlRollbackOption> options = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
      {
        SqlRollback node = SqlEmit.Instance.CreateRollback(this.Rollback, workOrTransaction.HasValue ? workOrTransaction.Value : this.WorkOrTransaction, options ?? this.Options);
        this.TrackCopy((Compound) node, trackerTokenSource);
        return node;
      }

      /// <summary>
      /// Every child, including the Rollback keyword, passes through the replacer context.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx) => (Compound) SqlEmit.Instance.CreateRollback(ctx.Apply<SqlKeyword>(this.Rollback), ctx.Apply<SqlWorkTransactionKeyword>(this.WorkOrTransaction), ctx.Apply<ISqlRollbackOption>(this.Options));

      [ExcludeFromCodeCoverage]
      private class NodeFactory : Factory<SqlRollback, SqlRollback.Builder>
      {
        protected override SqlRollback CreateErrorNode(ref LocationInfo location) => new SqlRollback(ref location);

        protected override SqlRollback CreateErrorNode(Sequence<PlainAtom> text) => new SqlRollback(text);

        public override SqlRollback.Builder CreateBuilder(SqlRollback node) => new SqlRollback.Builder(node);
      }

      [ExcludeFromCodeCoverage]
      [Export(typeof (ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<SqlRollback>
      {
        public override long Key => SqlRollback.uniqueKey;

        /// <summary>
        /// Writes in the same order that CreateObject reads: the keyword, then the optional
        /// keyword, then the options.
        /// </summary>
        protected override void WriteChildren(SqlRollback node, SerializerContext ctx)
        {
          ctx.Write<SqlKeyword>(node.Rollback);
          node.WorkOrTransaction.Serialize(ctx);
          node.Options.Serialize<ISqlRollbackOption>(ctx);
        }

        protected override SqlRollback CreateObject(SerializerContext ctx) => new SqlRollback((SqlKeyword) ctx.Read(), Option<SqlWorkTransactionKeyword>.Read(ctx), Sequence<ISqlRollbackOption>.Read(ctx), 0);
      }

      [ExcludeFromCodeCoverage]
      public class Builder : CompoundBuilder<SqlRollback>
      {
        /// <summary>
        /// Stays null when there is no origin or the origin has no optional keyword.
        /// </summary>
        private SqlWorkTransactionKeyword workOrTransaction;
        private Sequence<ISqlRollbackOption> options;
        private SequenceBuilder<ISqlRollbackOption> optionsBuilder;

        /// <summary>
        /// With no origin the fields start empty; otherwise they are seeded from it. The Rollback
        /// keyword is not copied, because BuildImpl reuses it through Origin.Copy.
        /// </summary>
        public Builder(SqlRollback origin = null)
          : base(origin)
        {
          if (origin == null)
            return;
          if (origin.WorkOrTransaction.HasValue)
            this.workOrTransaction = origin.WorkOrTransaction.Value;
          this.options = origin.Options;
        }

        public override int TypeId => SqlConstants.Rollback;

        public SqlWorkTransactionKeyword WorkOrTransaction
        {
          get => this.workOrTransaction;
          set
          {
            this.workOrTransaction = value;
            this.SetModified();
          }
        }

        /// <summary>
        /// Created lazily and seeded with the current options. Once it exists, BuildImpl builds the
        /// options from it instead of from the options field.
        /// </summary>
        public SequenceBuilder<ISqlRollbackOption> OptionsBuilder => this.optionsBuilder ?? (this.optionsBuilder = this.CreateSequenceBuilder<ISqlRollbackOption>(this.options));

        public Sequence<ISqlRollbackOption> Options
        {
          get => this.options;
          // Dropping the sequence builder means this assigned sequence wins over any earlier
          // builder edits at build time.
          set
          {
            this.options = value;
            this.SetModified();
            this.optionsBuilder = (SequenceBuilder<ISqlRollbackOption>) null;
          }
        }

        /// <summary>
        /// With an origin, the optional keyword is always passed to Copy as an override, so the
        /// builder's value replaces the origin's. Without an origin, SqlEmit builds the node, and
        /// no Rollback keyword is passed in. An ArgumentNullException from that call becomes the
        /// builder's missing-member exception.
        /// </summary>
        protected override SqlRollback BuildImpl()
        {
          if (this.Origin != null)
            return this.Origin.Copy(new Option<SqlWorkTransactionKeyword>?((Option<SqlWorkTransactionKeyword>) this.workOrTransaction), ((BaseBuilder<Sequence<ISqlRollbackOption>>) this.optionsBuilder)?.Build() ?? this.options, this.CopyTrackerToken);
          try
          {
            return SqlEmit.Instance.Rollback(this.workOrTransaction, ((BaseBuilder<Sequence<ISqlRollbackOption>>) this.optionsBuilder)?.Build() ?? this.options, this.Comments);
          }
          catch (ArgumentNullException ex)
          {
            throw this.GetMissingMemberException(ex);
          }
        }
      }
    }
}
