/*
 * Builds and holds an immutable syntax node for a Spark row filter clause: a SparkRowFilter child,
 * a function name, the ON keyword, and a comma-separated column name list in parentheses, kept as
 * six readonly children. The internal constructors check that no child is null, then hand off to
 * protected constructors that only assign. Other constructors build error nodes from a location or
 * raw text. Tree walkers read the children by position through GetSlot and SlotCount, and Replace
 * and Copy rebuild the node through SparkEmit. The nested Serializer writes and reads the children
 * in one fixed order, and the nested Builder holds editable parts and turns them back into a node
 * in BuildImpl.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Spark.Sql.Ast
{
    [Miberia.Assessment.AssessmentMode.Attributes.Category("DDL Content", true, false)]
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("ROW FILTER", true, false)]
    public class SparkRowFilterStatement : SparkCompound
    {
        /// <summary>
        /// Children are declared in source order. GetSlot, Replace, WriteChildren and CreateObject
        /// all walk them in this same order.
        /// </summary>
        public readonly SparkRowFilter RowFilter;
        public readonly SqlName FunctionName;
        public readonly SqlKeyword On;
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// The whole comma-separated list fills the single slot index 4, and the sequence fills
        /// that slot itself.
        /// </summary>
        public readonly Sequence<SqlName, SqlComma> ColumnName;
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// Returned as the Serializer's Key, so it tags this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723765317766L;

        /// <summary>
        /// MemberValidation runs inside the ternary before the protected constructor is chosen. It
        /// either throws or returns true, so rowFilter always passes through unchanged. The
        /// trailing 0 only picks the __filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkRowFilterStatement(SparkRowFilter rowFilter, SqlName functionName, SqlKeyword on, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar)
            : this(MemberValidation(rowFilter, functionName, on, lpar, columnName, rpar) ? rowFilter : null, functionName, on, lpar, columnName, rpar, 0)
        {
        }


        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SparkRowFilter rowFilter, SqlName functionName, SqlKeyword on, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar)
        {
            // Members are checked in declaration order and only the first null one is named. For
            // example, if On and Rpar are both null, the exception names "On".
            var memberName = rowFilter == null ? "RowFilter" : functionName == null ? "FunctionName" : on == null ? "On" : lpar == null ? "Lpar" : columnName == null ? "ColumnName" : rpar == null ? "Rpar" : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "SparkRowFilterStatement must not contain null members.");
            }

            // There is no false result. The bool return exists only so the check can sit inside a
            // constructor initializer expression.
            return true;
        }

        /// <summary>
        /// Assigns with no null checks. The serializer's CreateObject calls this overload directly,
        /// so deserialized children skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkRowFilterStatement(SparkRowFilter rowFilter, SqlName functionName, SqlKeyword on, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            this.RowFilter = rowFilter;
            this.FunctionName = functionName;
            this.On = on;
            this.Lpar = lpar;
            this.ColumnName = columnName;
            this.Rpar = rpar;
        }


        /// <summary>
        /// Same validation as the first constructor, but the node also records the supplied source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkRowFilterStatement(SparkRowFilter rowFilter, SqlName functionName, SqlKeyword on, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(rowFilter, functionName, on, lpar, columnName, rpar) ? rowFilter : null, functionName, on, lpar, columnName, rpar)
        {
        }

        /// <summary>
        /// Passing false to the base marks this as a normal node, not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkRowFilterStatement(ref LocationInfo locationInfo, SparkRowFilter rowFilter, SqlName functionName, SqlKeyword on, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.RowFilter = rowFilter;
            this.FunctionName = functionName;
            this.On = on;
            this.Lpar = lpar;
            this.ColumnName = columnName;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Leaves every child null. The caller decides through isError whether the node counts as
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkRowFilterStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from unparsed text. All six children stay null, so GetSlot on such a
        /// node fills slots with nulls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkRowFilterStatement(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node for a location only. isError is fixed to true, and no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkRowFilterStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single PlainAtom and leaves all children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkRowFilterStatement(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // The same constant is returned by Builder.TypeId, which ties the builder to this
                // node type.
                return SparkConstants.RowFilterStatement;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.RowFilter);
                case 1:
                    return slot.Fill(this.FunctionName);
                case 2:
                    return slot.Fill(this.On);
                case 3:
                    return slot.Fill(this.Lpar);
                case 4:
                    return this.ColumnName.Fill(ref slot);
                case 5:
                    return slot.Fill(this.Rpar);
                default:
                    // Any index outside 0 to 5 throws.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must stay equal to the number of cases GetSlot handles.
            get { return 6; }
        }

        public const string NodeName = "RowFilterStatement";

        [ExcludeFromCodeCoverage]
        public static Factory<SparkRowFilterStatement, Builder> Factory
        {
            get
            {
                // Created on first access and cached in the static field for later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public SparkRowFilterStatement Copy(SparkRowFilter rowFilter = null, SqlName functionName = null, Sequence<SqlName, SqlComma> columnName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // On, Lpar and Rpar are always taken from this node. A null argument means "keep the
            // current child", so Copy cannot clear a child.
            var ret = SparkEmit.Instance.CreateRowFilterStatement(rowFilter ?? this.RowFilter, functionName ?? this.FunctionName, On, Lpar, columnName ?? this.ColumnName, Rpar);
            // Links the new node to this one as its copy, using the optional token source.
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkRowFilterStatement, Builder>
        {
            /// <summary>
            /// Error nodes come from the location-only or text-only constructors, so their children
            /// are null.
            /// </summary>
            protected override SparkRowFilterStatement CreateErrorNode(ref LocationInfo location)
            {
                return new SparkRowFilterStatement(ref location);
            }

            protected override SparkRowFilterStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkRowFilterStatement(text);
            }

            /// <summary>
            /// The returned builder starts from this node's values.
            /// </summary>
            public override Builder CreateBuilder(SparkRowFilterStatement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs each child through the replacer context in slot order and rebuilds with
            // SparkEmit. This yields a new node rather than changing this one.
            return SparkEmit.Instance.CreateRowFilterStatement(ctx.Apply<SparkRowFilter>(RowFilter), ctx.Apply<SqlName>(FunctionName), ctx.Apply<SqlKeyword>(On), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlName, SqlComma>(ColumnName), ctx.Apply<SqlPunctuator>(Rpar));
        }

        [ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkRowFilterStatement>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly, since
            /// reading is positional.
            /// </summary>
            protected override void WriteChildren(SparkRowFilterStatement node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SparkRowFilter>(node.RowFilter);
                ctx.Write<SqlName>(node.FunctionName);
                ctx.Write<SqlKeyword>(node.On);
                ctx.Write<SqlPunctuator>(node.Lpar);
                SequenceExt.Serialize<SqlName, SqlComma>(node.ColumnName, ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override SparkRowFilterStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, which keeps the six reads in the order
                // WriteChildren wrote them. The __filler constructor stores them without null
                // checks.
                return new SparkRowFilterStatement((SparkRowFilter)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkRowFilterStatement>
        {
            /// <summary>
            /// A Member can hold either a finished child or a child builder. Only three parts are
            /// editable: On, Lpar and Rpar are not held here.
            /// </summary>
            private Member<SparkRowFilter> rowFilter;
            private Member<SqlName> functionName;
            private Sequence<SqlName, SqlComma> columnName;
            private SequenceBuilder<SqlName, SqlComma> columnNameBuilder;

            public Builder(SparkRowFilterStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.rowFilter.Value = origin.RowFilter;
                    this.functionName.Value = origin.FunctionName;
                    // Only the finished list is taken from the origin. The sequence builder stays
                    // null until ColumnNameBuilder is first read.
                    this.columnName = origin.ColumnName;
                }
            }

            public override int TypeId
            {
                get { return SparkConstants.RowFilterStatement; }
            }

            public SparkRowFilter RowFilter
            {
                get
                {
                    return rowFilter.Value;
                }
                set
                {
                    // Null is rejected here so a missing row filter fails when set rather than at
                    // build time.
                    if (value == null)
                        throw new ArgumentNullException("value", "RowFilter value can't be null.");
                    rowFilter.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets or creates a builder for the row filter child through the given factory and
            /// stores it in the member. From then on BuildImpl builds the child from that builder.
            /// </summary>
            public TBuilder GetRowFilterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SparkRowFilter
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SparkRowFilter, TNode, TBuilder>(factory, ref rowFilter);
            }

            public void SetRowFilterBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SparkRowFilter
            {
                rowFilter.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write this builder's rowFilter
            /// field directly.
            /// </summary>
            public MemberProxy<SparkRowFilter> GetRowFilterSlot()
            {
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
                    if (value == null)
                        throw new ArgumentNullException("value", "FunctionName value can't be null.");
                    functionName.SetValue(value, this);
                }
            }

            public TBuilder GetFunctionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref functionName);
            }

            public void SetFunctionNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                functionName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetFunctionNameSlot()
            {
                // Same ref-field proxy pattern as GetRowFilterSlot, for the function name member.
                return CreateMemberProxy(this, (Builder builder) => ref builder.functionName);
            }

            public SequenceBuilder<SqlName, SqlComma> ColumnNameBuilder
            {
                get
                {
                    // Created on first read and seeded from the current list. Once it exists,
                    // BuildImpl uses its output in place of columnName.
                    return columnNameBuilder ?? (columnNameBuilder = CreateSequenceBuilder(this.columnName));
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
                    // Setting a whole list drops any sequence builder, so this value wins over
                    // edits pending in the old builder.
                    columnName = value;
                    SetModified();
                    columnNameBuilder = null;
                }
            }

            protected override SparkRowFilterStatement BuildImpl()
            {
                // With an origin, the node is made by Copy, so the origin's On, Lpar and Rpar
                // tokens and its copy tracking carry over.
                if (this.Origin != null)
                {
                    // For each editable part, a child builder's output takes priority over the
                    // stored value.
                    return this.Origin.Copy(this.rowFilter.Builder?.Build() ?? this.rowFilter.Value, functionName.GetValue(), this.columnNameBuilder?.Build() ?? this.columnName, this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, SparkEmit.RowFilterStatement receives no On, Lpar or
                    // Rpar, so it supplies them. Note that the function name comes before the row
                    // filter in this call.
                    return SparkEmit.Instance.RowFilterStatement(functionName.GetValue(), this.rowFilter.Builder?.Build() ?? this.rowFilter.Value, this.columnNameBuilder?.Build() ?? this.columnName, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null child surfaces here as ArgumentNullException and is turned into the
                    // base builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
