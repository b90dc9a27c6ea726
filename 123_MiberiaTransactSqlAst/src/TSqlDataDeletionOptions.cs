/*
 * Defines two immutable T-SQL syntax-tree nodes for data-deletion options. The first holds a
 * retention-period keyword, an equals operator and a value that is either a keyword or a retention
 * value. The second holds a filter-column keyword, an equals operator and a column name. Each node
 * checks its members for null when built through its internal constructors, exposes its children
 * as numbered slots, and can be copied or rewritten through TSqlEmit. Each also has an exported
 * serializer identified by a constant key and a nested Builder that either copies an origin node
 * or creates a fresh one.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{

    using TompSql = global::Miberia.AnsiSql.AST;
    using comSer = global::Zenletia.Common.Serialization;
    using comTools = global::Zenletia.Common.Tools;

    /// <summary>
    /// Node for the retention-period option; its three children are exposed in field order as slots
    /// 0, 1 and 2, and serialized in that same order.
    /// </summary>
    public class TSqlDeletionRetentionPeriod : TSqlDataDeletionOption
    {
        /// <summary>
        /// These fields are assigned only by the two member-taking protected constructors, so on
        /// nodes made through the error, text or atom constructors they keep their default value.
        /// </summary>
        public readonly TSqlKeyword Retention_Period;
        public readonly TompSql.SqlOperator Equal;
        /// <summary>
        /// Either alternative may be stored here, so null checks look at its Value rather than the
        /// Choice itself.
        /// </summary>
        public readonly Choice<TSqlKeyword, TSqlRetentionValue> RetentionValue;
        public const string NodeName = "DeletionRetentionPeriod";
        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key so serialized data can be matched back to this node type.
        /// </summary>
        const long uniqueKey = 639276723842053733L;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// retention_Period through; it is placed in the initializer so the check runs before any
        /// base constructor. The trailing 0 selects the overload that assigns without checking.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlDeletionRetentionPeriod(
            TSqlKeyword retention_Period,
            TompSql.SqlOperator equal,
            Choice<TSqlKeyword, TSqlRetentionValue> retentionValue)
            : this(MemberValidation(retention_Period, equal, retentionValue) ? retention_Period : default(TSqlKeyword),
                   equal,
                   retentionValue,
                   0)
        {

        }

        /// <summary>
        /// Used by both internal constructors to reject null members before the node is built.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(
            TSqlKeyword retention_Period,
            TompSql.SqlOperator equal,
            Choice<TSqlKeyword, TSqlRetentionValue> retentionValue)
        {
            // Checks run in field order and only the first null is reported; for example, with
            // both equal and retentionValue null, the exception names Equal.
            var nullAtom = retention_Period == null ? nameof(Retention_Period)
                         : equal == null ? nameof(Equal)
                         : retentionValue.Value == null ? nameof(RetentionValue)
                         : null;
            if (nullAtom != null)
            {
                throw new System.ArgumentNullException(nullAtom, $"{nameof(TSqlDeletionRetentionPeriod)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns members with no null check; the otherwise unused int only gives this overload a
        /// distinct signature, and the deserializer relies on it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDeletionRetentionPeriod(
            TSqlKeyword retention_Period,
            TompSql.SqlOperator equal,
            Choice<TSqlKeyword, TSqlRetentionValue> retentionValue,
            int __filler)
            : base(0)
        {
            this.Retention_Period = retention_Period;
            this.Equal = equal;
            this.RetentionValue = retentionValue;
        }

        /// <summary>
        /// Same validation trick as the location-less constructor, then hands over to the protected
        /// overload that records the location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlDeletionRetentionPeriod(
            TSqlKeyword retention_Period,
            TompSql.SqlOperator equal,
            Choice<TSqlKeyword, TSqlRetentionValue> retentionValue,
            ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(retention_Period, equal, retentionValue) ? retention_Period : default(TSqlKeyword),
                  equal,
                  retentionValue)
        {

        }

        /// <summary>
        /// Passing false to the base marks this as a regular node, not an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDeletionRetentionPeriod(
            ref LocationInfo locationInfo,
            TSqlKeyword retention_Period,
            TompSql.SqlOperator equal,
            Choice<TSqlKeyword, TSqlRetentionValue> retentionValue)
            : base(ref locationInfo, false)
        {
            this.Retention_Period = retention_Period;
            this.Equal = equal;
            this.RetentionValue = retentionValue;
        }

        /// <summary>
        /// Leaves all three members unassigned; isError is forwarded as given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDeletionRetentionPeriod(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text atoms.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlDeletionRetentionPeriod(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always creates an error node (isError is true), with no members set; NodeFactory uses it
        /// for error nodes that have only a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlDeletionRetentionPeriod(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDeletionRetentionPeriod(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Type id shared with Builder.TypeId, so node and builder report the same kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.DeletionRetentionPeriod; } }

        /// <summary>
        /// Maps a slot index to a child. The choice fills the slot itself because either
        /// alternative can occupy it, and any index other than 0 to 2 throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Retention_Period);
                case 1: return slot.Fill(this.Equal);
                case 2: return this.RetentionValue.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TSqlDeletionRetentionPeriod, Builder> Factory
        {
            get
            {
                if(factory == null)
                {
                    factory = new NodeFactory();
                }

                return factory;
            }
        }

        /// <summary>
        /// Only RetentionValue can be replaced, and a default Choice (Kind None) keeps the current
        /// value; keyword and operator are always carried over. The new node is made through
        /// TSqlEmit, and TrackCopy links it to this one using the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlDeletionRetentionPeriod Copy(Choice<TSqlKeyword, TSqlRetentionValue> retentionValue = default(Choice<TSqlKeyword, TSqlRetentionValue>), comTools.ICopyTrackerTokenSource trackerTokenSource = default(comTools.ICopyTrackerTokenSource))
        {
            var result = TSqlEmit.Instance.CreateDeletionRetentionPeriod(this.Retention_Period, this.Equal, retentionValue.Kind == ChoiceKind.None ? this.RetentionValue : retentionValue);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(comTools.ReplacerContext ctx)
        {
            // Every child, the keyword and operator included, passes through the replacer context
            // before a new node is created.
            return TSqlEmit.Instance.CreateDeletionRetentionPeriod(ctx.Apply(this.Retention_Period), ctx.Apply(this.Equal), ctx.Apply(this.RetentionValue));
        }

        /// <summary>
        /// Supplies error nodes and builders for the generic Factory API.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlDeletionRetentionPeriod, Builder>
        {

            protected override TSqlDeletionRetentionPeriod CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDeletionRetentionPeriod(ref location);
            }

            protected override TSqlDeletionRetentionPeriod CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDeletionRetentionPeriod(text);
            }

            public override Builder CreateBuilder(TSqlDeletionRetentionPeriod node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF under ISerializerDelegate so a serializer registry can discover it;
        /// the write and read order below must stay the same.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(comSer.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlDeletionRetentionPeriod>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlDeletionRetentionPeriod node, comSer.SerializerContext ctx)
            {
                ctx.Write(node.Retention_Period);
                ctx.Write(node.Equal);
                // The choice writes itself so that the alternative it holds is kept.
                node.RetentionValue.Serialize(ctx);
            }

            protected override TSqlDeletionRetentionPeriod CreateObject(comSer.SerializerContext ctx)
            {
                // Reads children in the order WriteChildren wrote them, using the non-validating
                // constructor.
                return new TSqlDeletionRetentionPeriod((TSqlKeyword)ctx.Read(), (TompSql.SqlOperator)ctx.Read(), Choice<TSqlKeyword, TSqlRetentionValue>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Only RetentionValue is editable here; keyword and operator come from the origin on copy,
        /// and the fresh path passes only the value and comments to
        /// TSqlEmit.DeletionRetentionPeriod.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDeletionRetentionPeriod>
        {
            /// <summary>
            /// Either the plain value or, once requested, the sub-builder is the source for the
            /// build; the sub-builder wins when present.
            /// </summary>
            private Choice<TSqlKeyword, TSqlRetentionValue> retentionValue;
            private ChoiceBuilder<TSqlKeyword, TSqlRetentionValue> retentionValueBuilder;

            public Builder(TSqlDeletionRetentionPeriod origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the value so a builder made from an existing node starts with that
                    // node's retention value.
                    this.retentionValue = origin.RetentionValue;
                }
            }

            public override int TypeId { get { return TSqlConstants.DeletionRetentionPeriod; } }

            public ChoiceBuilder<TSqlKeyword, TSqlRetentionValue> RetentionValueBuilder
            {
                // The sub-builder is created on first access from the current value and kept until
                // RetentionValue is set again.
                get { return this.retentionValueBuilder ?? (this.retentionValueBuilder = this.CreateChoiceBuilder(this.retentionValue)); }
            }

            public Choice<TSqlKeyword, TSqlRetentionValue> RetentionValue
            {
                get { return this.retentionValue; }
                set
                {
                    // A null value is rejected only when there is no origin.
                    if(this.Origin == null && value.Value == null)
                    {
                        throw new System.ArgumentNullException(nameof(value), "RetentionValue value can't be null.");
                    }

                    this.retentionValue = value;
                    SetModified();
                    // Dropping the sub-builder makes the next build use the value just assigned
                    // instead of older sub-builder output.
                    this.retentionValueBuilder = null;
                }
            }

            /// <summary>
            /// Builds the sub-builder if there is one and stores the result back into
            /// retentionValue, so the field matches what was built; with an origin the node is
            /// copied, otherwise a new one is made.
            /// </summary>
            protected override TSqlDeletionRetentionPeriod BuildImpl()
            {
                if(this.Origin != null)
                {
                    return this.Origin.Copy(
                        retentionValue: this.retentionValueBuilder != null ? this.retentionValue = this.retentionValueBuilder.Build() : this.retentionValue,
                        trackerTokenSource: this.CopyTrackerToken);
                }

                // A null member in a fresh build surfaces from TSqlEmit as ArgumentNullException,
                // which is turned into the builder's missing-member exception.
                try
                {
                    return TSqlEmit.Instance.DeletionRetentionPeriod(
                        retentionValue: this.retentionValueBuilder != null ? this.retentionValue = this.retentionValueBuilder.Build() : this.retentionValue,
                        comments: this.Comments);

                }
                catch(System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }

    /// <summary>
    /// Node for the filter-column option, laid out like the retention-period node but with a column
    /// name as its third child.
    /// </summary>
    public class TSqlFilterColumn : TSqlDataDeletionOption
    {
        public readonly TSqlKeyword Filter_Column;
        public readonly TompSql.SqlOperator Equal;
        public readonly TompSql.SqlName ColumnName;
        public const string NodeName = "FilterColumn";
        static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723842054921L;

        /// <summary>
        /// MemberValidation throws on the first null member or returns true, so filter_Column
        /// always passes through; the 0 picks the non-checking overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlFilterColumn(
            TSqlKeyword filter_Column,
            TompSql.SqlOperator equal,
            TompSql.SqlName columnName)
            : this(MemberValidation(filter_Column, equal, columnName) ? filter_Column : default(TSqlKeyword),
                   equal,
                   columnName,
                   0)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(
            TSqlKeyword filter_Column,
            TompSql.SqlOperator equal,
            TompSql.SqlName columnName)
        {
            // The first null in the order keyword, operator, column name is the one named in the
            // exception.
            var nullAtom = filter_Column == null ? nameof(Filter_Column)
                         : equal == null ? nameof(Equal)
                         : columnName == null ? nameof(ColumnName)
                         : null;
            if (nullAtom != null)
            {
                throw new System.ArgumentNullException(nullAtom, $"{nameof(TSqlFilterColumn)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Non-validating assignment used by deserialization; the int only separates this
        /// signature.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlFilterColumn(
            TSqlKeyword filter_Column,
            TompSql.SqlOperator equal,
            TompSql.SqlName columnName,
            int __filler)
            : base(0)
        {
            this.Filter_Column = filter_Column;
            this.Equal = equal;
            this.ColumnName = columnName;
        }

        /// <summary>
        /// Validates, then forwards to the overload that records the location and marks the node as
        /// not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlFilterColumn(
            TSqlKeyword filter_Column,
            TompSql.SqlOperator equal,
            TompSql.SqlName columnName,
            ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(filter_Column, equal, columnName) ? filter_Column : default(TSqlKeyword),
                  equal,
                  columnName)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlFilterColumn(
            ref LocationInfo locationInfo,
            TSqlKeyword filter_Column,
            TompSql.SqlOperator equal,
            TompSql.SqlName columnName)
            : base(ref locationInfo, false)
        {
            this.Filter_Column = filter_Column;
            this.Equal = equal;
            this.ColumnName = columnName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlFilterColumn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlFilterColumn(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always an error node with no members assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlFilterColumn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlFilterColumn(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.FilterColumn; } }

        /// <summary>
        /// Slot 0 is the keyword, 1 the operator, 2 the column name; any other index throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Filter_Column);
                case 1: return slot.Fill(this.Equal);
                case 2: return slot.Fill(this.ColumnName);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Keep in step with the cases in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// The NodeFactory instance is made on first read and then reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TSqlFilterColumn, Builder> Factory
        {
            get
            {
                if(factory == null)
                {
                    factory = new NodeFactory();
                }

                return factory;
            }
        }

        /// <summary>
        /// A null columnName keeps the current column name because of the null-coalescing below;
        /// keyword and operator are always kept.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlFilterColumn Copy(TompSql.SqlName columnName = default(TompSql.SqlName), comTools.ICopyTrackerTokenSource trackerTokenSource = default(comTools.ICopyTrackerTokenSource))
        {
            var result = TSqlEmit.Instance.CreateFilterColumn(this.Filter_Column, this.Equal, columnName ?? this.ColumnName);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(comTools.ReplacerContext ctx)
        {
            // Each child goes through the replacer context, then a new node is built from the
            // results.
            return TSqlEmit.Instance.CreateFilterColumn(ctx.Apply(this.Filter_Column), ctx.Apply(this.Equal), ctx.Apply(this.ColumnName));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlFilterColumn, Builder>
        {

            protected override TSqlFilterColumn CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlFilterColumn(ref location);
            }

            protected override TSqlFilterColumn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlFilterColumn(text);
            }

            public override Builder CreateBuilder(TSqlFilterColumn node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Found through its MEF ISerializerDelegate export; the read order in CreateObject must
        /// match WriteChildren.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(comSer.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlFilterColumn>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlFilterColumn node, comSer.SerializerContext ctx)
            {
                ctx.Write(node.Filter_Column);
                ctx.Write(node.Equal);
                ctx.Write(node.ColumnName);
            }

            protected override TSqlFilterColumn CreateObject(comSer.SerializerContext ctx)
            {
                // Skips null validation by using the constructor with the int filler.
                return new TSqlFilterColumn((TSqlKeyword)ctx.Read(), (TompSql.SqlOperator)ctx.Read(), (TompSql.SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Only the column name can be edited; the fresh path passes only the column name and
        /// comments to TSqlEmit.FilterColumn.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlFilterColumn>
        {
            /// <summary>
            /// Holds the column name as a Member that stores a value or an attached builder.
            /// </summary>
            private BaseBuilder.Member<TompSql.SqlName> columnName;

            public Builder(TSqlFilterColumn origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member from the origin so editing starts from the existing column
                    // name.
                    this.columnName.Value = origin.ColumnName;
                }
            }

            public override int TypeId { get { return TSqlConstants.FilterColumn; } }

            public TompSql.SqlName ColumnName
            {
                get { return this.columnName.Value; }
                set
                {
                    // The throw expression rejects null before SetValue runs, with or without an
                    // origin.
                    this.columnName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(ColumnName)} value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a typed builder for the column name from the given factory; the member is
            /// passed by ref so the builder is recorded in this builder's own field.
            /// </summary>
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TompSql.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.columnName);
            }

            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TompSql.SqlName
            {
                // Attaches a builder for the column name in place of a plain value.
                this.columnName.SetBuilder(builder, this);
            }

            public MemberProxy<TompSql.SqlName> GetColumnNameSlot()
            {
                // The ref-returning lambda lets the proxy reach the columnName field directly, not
                // a copy of it.
                return CreateMemberProxy<Builder, TompSql.SqlName>(this, builder => ref builder.columnName);
            }


            /// <summary>
            /// With an origin, the column name from the member is passed to Copy; otherwise a new
            /// node is created from the column name and comments.
            /// </summary>
            protected override TSqlFilterColumn BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        columnName: columnName.GetValue(),
                        trackerTokenSource: this.CopyTrackerToken);
                }

                // A null member during a fresh build is reported through the builder's
                // missing-member exception rather than a raw ArgumentNullException.
                try
                {
                    return TSqlEmit.Instance.FilterColumn(
                        columnName: this.columnName.GetValue(),
                        comments: this.Comments);

                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
