/*
 * Models a derived table used as a table factor: an immutable node that holds one derived-table
 * item plus the table-factor options kept by SqlTableFactor. The internal constructors validate
 * both members before the protected constructors store them. The error constructors instead build
 * placeholder nodes from a location or from raw text, leaving DerivedTable null. GetSlot exposes
 * the item and then the options, and the nested Serializer writes and reads them in that same
 * order. Copy, Replace and the nested Builder all create their nodes through SqlEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Visitor;

    public class SqlDerivedTableFactor : SqlTableFactor, ISqlTableReference, ISqlNamedElement
    {
        /// <summary>
        /// Slot 0 child, set only by the storing constructors, so it is null on error nodes.
        /// </summary>
        [Compound.First]
        public readonly ISqlDerivedTableItem DerivedTable;

        public const string NodeName = "DerivedTableFactor";

        private static NodeFactory factory;

        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723485836132L;

        #region Common
        /// <summary>
        /// Fetches the SqlAsCorrelationName option through GetOption and returns the Value of its
        /// CorrelationName, or null when GetOption finds no such option.
        /// </summary>
        public ISqlName GetName()
        {
            var asNameOption = GetOption<SqlAsCorrelationName>();

            return asNameOption == null ? null : asNameOption.CorrelationName.Value;
        }

        /// <summary>
        /// A derived table has no table alias here; any name it carries comes from GetName.
        /// </summary>
        public ISqlName GetTableAlias() => null;

        #endregion //Common

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null member throws before
        /// the base constructor runs; the trailing 0 selects the protected storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDerivedTableFactor(ISqlDerivedTableItem derivedTable, Sequence<ISqlTableFactorOption> options)
            : this(MemberValidation(derivedTable, options) ? derivedTable : null, options, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlDerivedTableItem derivedTable, Sequence<ISqlTableFactorOption> options)
        {
            // Members are checked in declaration order, so when both are null the exception names
            // DerivedTable, and Options is named only when the item is present.
            string missingMember = derivedTable == null ? "DerivedTable" : options == null ? "Options" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlDerivedTableFactor must not contain null members.");
            }
            // Returns true so it can sit inside the conditional in a constructor initializer; if
            // validation fails it throws instead of returning false.
            return true;
        }

        /// <summary>
        /// The __filler argument only separates this signature from the validating one; this
        /// overload stores members unchecked, which is why the Serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDerivedTableFactor(ISqlDerivedTableItem derivedTable, Sequence<ISqlTableFactorOption> options, int __filler)
            : base(options, 0)
        {
            DerivedTable = derivedTable;
        }

        /// <summary>
        /// Validates like the overload above but keeps the source location; the target overload
        /// puts locationInfo first so the two signatures differ.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDerivedTableFactor(ISqlDerivedTableItem derivedTable, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(derivedTable, options) ? derivedTable : null, options)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDerivedTableFactor(ref LocationInfo locationInfo, ISqlDerivedTableItem derivedTable, Sequence<ISqlTableFactorOption> options)
            : base(ref locationInfo, options)
        {
            DerivedTable = derivedTable;
        }

        [ExcludeFromCodeCoverage]
        protected SqlDerivedTableFactor(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; no members are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDerivedTableFactor(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location: passes isError as true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDerivedTableFactor(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDerivedTableFactor(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.DerivedTableFactor;

        /// <summary>
        /// Slot 0 is the derived table as a single compound and slot 1 is filled by the options
        /// sequence itself; the order must agree with SlotCount and with the Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)DerivedTable);
            }
            if (index == 1)
            {
                return Options.Fill(ref slot);
            }
            // Any index other than 0 or 1 is rejected.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The NodeFactory is created on first access and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlDerivedTableFactor, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null for the item makes the copy keep this node's DerivedTable, so only the
            // options can change through this base-class hook.
            return Copy(null, options, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SqlDerivedTableFactor Copy(ISqlDerivedTableItem derivedTable = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current value", so Copy cannot clear a member; for
            // example, Copy(options: newOptions) keeps DerivedTable and replaces only the options.
            return CopyDerivedTableFactor(derivedTable, options, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected virtual SqlDerivedTableFactor CopyDerivedTableFactor(ISqlDerivedTableItem derivedTable, Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            // The ?? fallbacks fill in this node's members for any argument left null.
            SqlDerivedTableFactor copy = SqlEmit.Instance.CreateDerivedTableFactor(derivedTable ?? DerivedTable, options ?? Options);
            // trackerTokenSource may be null, which is the default when Copy is called without it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, both children go through ctx.Apply, so the result is rebuilt from
            // whatever the replacer context yields for each one.
            return SqlEmit.Instance.CreateDerivedTableFactor(ctx.Apply<ISqlDerivedTableItem>(DerivedTable), ctx.Apply<ISqlTableFactorOption>(Options));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDerivedTableFactor, Builder>
        {
            protected override SqlDerivedTableFactor CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDerivedTableFactor(ref location);
            }

            protected override SqlDerivedTableFactor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDerivedTableFactor(text);
            }

            public override Builder CreateBuilder(SqlDerivedTableFactor node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlDerivedTableFactor>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlDerivedTableFactor node, SerializerContext ctx)
            {
                // Writes the item and then the options; CreateObject reads them in the same order,
                // so the two methods must change together.
                ctx.Write<ISqlDerivedTableItem>(node.DerivedTable);
                node.Options.Serialize(ctx);
            }

            protected override SqlDerivedTableFactor CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so values read back are stored as read.
                return new SqlDerivedTableFactor((ISqlDerivedTableItem)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDerivedTableFactor>
        {
            /// <summary>
            /// Holds the item either as a value or as a nested builder, set through
            /// SetDerivedTableBuilder or GetDerivedTableBuilder; BuildImpl resolves it with
            /// GetValue.
            /// </summary>
            private BaseBuilder.Member<ISqlDerivedTableItem> derivedTable;
            private Sequence<ISqlTableFactorOption> options;
            /// <summary>
            /// Created lazily from options; once it exists, BuildImpl builds from it instead of
            /// from options.
            /// </summary>
            private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

            public Builder(SqlDerivedTableFactor origin = null)
                : base(origin)
            {
                // With an origin, the builder starts from that node's current members.
                if (origin != null)
                {
                    derivedTable.Value = origin.DerivedTable;
                    options = origin.Options;
                }
            }

            public override int TypeId => SqlConstants.DerivedTableFactor;

            public ISqlDerivedTableItem DerivedTable
            {
                get => derivedTable.Value;
                // The setter rejects null, so the item cannot be cleared through this property.
                set => derivedTable.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DerivedTable value can't be null."), this);
            }

            public TBuilder GetDerivedTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlDerivedTableItem
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member field by reference so it can record the builder that the
                // factory returns.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlDerivedTableItem, TNode, TBuilder>(factory, ref derivedTable);
            }

            public void SetDerivedTableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlDerivedTableItem
            {
                derivedTable.SetBuilder((IAstBuilder<ISqlDerivedTableItem>)builder, this);
            }

            public MemberProxy<ISqlDerivedTableItem> GetDerivedTableSlot()
            {
                // The proxy reaches the derivedTable field through a ref-returning lambda, so
                // writes through it change this builder.
                return BaseBuilder.CreateMemberProxy<Builder, ISqlDerivedTableItem>(this, builder => ref builder.derivedTable);
            }

            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder<ISqlTableFactorOption>(options));

            public Sequence<ISqlTableFactorOption> Options
            {
                get => options;
                set
                {
                    // Replacing the sequence drops any pending OptionsBuilder, so edits made
                    // through that builder before this assignment are lost.
                    options = value;
                    SetModified();
                    optionsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the node is produced by Copy; without one, SqlEmit builds a fresh
            /// node, and a null member's ArgumentNullException is turned into a missing-member
            /// exception.
            /// </summary>
            protected override SqlDerivedTableFactor BuildImpl()
            {
                if (Origin != null)
                {
                    // If the item resolves to null, Copy falls back to the origin's DerivedTable
                    // instead of failing.
                    return Origin.Copy(derivedTable.GetValue(), optionsBuilder?.Build() ?? options, CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.DerivedTableFactor(derivedTable.GetValue(), optionsBuilder?.Build() ?? options);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
