/*
 * Defines an AST node that wraps a single column-name list and acts as an ISqlPivotColumn, along
 * with construction, copying, rewriting, serialization and a builder. The internal constructors
 * reject a null list before chaining to protected constructors that store it. The error variants
 * keep only a location or raw text. Copy and Replace emit new nodes through SqlEmit.Instance, and
 * Copy also rebuilds the inner list. The Builder keeps the list in a Member slot that holds either
 * a finished list or a nested builder, and it prefers the builder's result when it builds.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.AnsiSql.AST
{
    public class SqlPivotNameColumnList : SqlCompound, ISqlPivotColumn
    {
        #region Node properties and fields

        /// <summary>
        /// This is the only child, reported as slot 0 and written by the Serializer. The error-node
        /// constructors leave it null.
        /// </summary>
        public readonly SqlColumnNameList Columns;

        public const string NodeName = "PivotNameColumnList";

        #endregion

        #region Node infrastructure

        #region General Constructor

        /// <summary>
        /// MemberValidation either throws ArgumentNullException for a null list or returns true.
        /// The ternary therefore passes only a non-null list on to the storing constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPivotNameColumnList(SqlColumnNameList columns)
            : this((MemberValidation(columns)) ? columns : null, 0)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlColumnNameList columns)
            {
            if (columns == null)
                {
                        throw new ArgumentNullException("Columns", "SqlPivotNameColumnList must not contain null members.");
                }
            return true;
            }

        /// <summary>
        /// The unused int only picks this overload over the validating one. Serializer.CreateObject
        /// calls it, so deserialized nodes skip the null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotNameColumnList(SqlColumnNameList columns, int __filler)
            : base(0)
        {
            this.Columns = columns;
            
        }

        #endregion

        #region Constructors with location

        /// <summary>
        /// Validates the list, then stores it with its location and passes false as the base error
        /// flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPivotNameColumnList(SqlColumnNameList columns, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(columns)) ? columns : null)
        {

        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotNameColumnList(ref LocationInfo locationInfo, SqlColumnNameList columns)
            : base(ref locationInfo, false)
        {
            this.Columns = columns;
            
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotNameColumnList(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #endregion

        #region Constructors with text atoms

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPivotNameColumnList(Sequence<PlainAtom> text)
            : base(text)
        {

        }
        /// <summary>
        /// This builds a location-only error node: the base receives true and Columns stays
        /// unassigned. NodeFactory.CreateErrorNode uses this form and the text-atom form.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPivotNameColumnList(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotNameColumnList(PlainAtom node)
            : base(node)
        {

        }

        #endregion

        #region Slots

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.PivotNameColumnList; } }
        /// <summary>
        /// Index 0 hands Columns to the slot as a node. Any other index throws ArgumentException,
        /// in keeping with SlotCount being 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Columns);
            }
            throw new ArgumentException("Index out of bounds");
            
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion

        #region Factory

        /// <summary>
        /// The Factory getter creates this lazily and returns the cached instance on later calls.
        /// </summary>
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        public static Factory<SqlPivotNameColumnList, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlPivotNameColumnList, Builder>
        {
            protected override SqlPivotNameColumnList CreateErrorNode(ref LocationInfo location)
            {
                return new SqlPivotNameColumnList(ref location);
            }
            protected override SqlPivotNameColumnList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlPivotNameColumnList(text);
            }            
            
            public override Builder CreateBuilder(SqlPivotNameColumnList node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Copy

        /// <summary>
        /// The argument is a sequence of names, not a list node. It goes to Columns.Copy along with
        /// the token source, so the inner list is always rebuilt through Columns.Copy. The outer
        /// node is then passed to TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlPivotNameColumnList Copy(Sequence<SqlName, SqlComma> columnNames = null, ICopyTrackerTokenSource trackerTokenSource = null)
            {
                var copy = SqlEmit.Instance.CreatePivotNameColumnList(this.Columns.Copy(columnNames, trackerTokenSource));
                TrackCopy(copy, trackerTokenSource);
                return copy;
            }
        /// <summary>
        /// Applies the replacer context to Columns and emits a new node around the result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreatePivotNameColumnList(ctx.Apply(this.Columns));
        }
        #endregion

        #region Serialization

        
        /// <summary>
        /// This is exported for MEF. WriteChildren writes Columns as one child, and CreateObject
        /// reads it back with a cast to SqlColumnNameList, so any other stored type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlPivotNameColumnList>
        {
            public override long Key { get { return uniqueKey; } }
                        
            protected override void WriteChildren(SqlPivotNameColumnList node, SerializerContext ctx)
            {
                ctx.Write(node.Columns);
            }
            protected override SqlPivotNameColumnList CreateObject(SerializerContext ctx)
            {
                return new SqlPivotNameColumnList((SqlColumnNameList)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Serializer.Key returns this value for this node type.
        /// </summary>
        private const long uniqueKey = 639276723486348029;

        #endregion
        #endregion
        #region Node builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlPivotNameColumnList>
        {
            /// <summary>
            /// When an origin is given, its Columns seeds the member slot. With no origin, the slot
            /// stays at its default until Columns or a builder is set.
            /// </summary>
            public Builder(SqlPivotNameColumnList origin = default(SqlPivotNameColumnList)) : base(origin)
            {
                if (origin != null)
                {
                    columns.Value = origin.Columns;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.PivotNameColumnList;
                }
            }
            
            /// <summary>
            /// This slot holds either a finished list in Value or a nested builder. BuildImpl
            /// checks the builder first.
            /// </summary>
            private Member<SqlColumnNameList> columns;

            public SqlColumnNameList Columns
            {
                get
                {
                    return columns.Value;
                }
                set
                {
                    // A null value is rejected here with ArgumentNullException, so the error
                    // surfaces at assignment rather than at build time.
                    columns.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Columns value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the list, created through the given factory and tied to
            /// the columns slot by reference. The parameterless overload passes
            /// SqlColumnNameList.Factory.
            /// </summary>
            public TBuilder GetColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlColumnNameList where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.columns);
            public SqlColumnNameList.Builder GetColumnsBuilder() => this.GetColumnsBuilder<SqlColumnNameList, SqlColumnNameList.Builder>(SqlColumnNameList.Factory);

            public void SetColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnNameList => this.columns.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a ref to the builder's columns field, so the proxy reaches
            /// the slot itself and not a copy of it.
            /// </summary>
            public MemberProxy<SqlColumnNameList> GetColumnsSlot() => CreateMemberProxy(this, static builder =>  ref builder.columns);

            /// <summary>
            /// Emits a new node from the nested builder's result or, when no builder is set, from
            /// Value. It does this even when an origin was given. An ArgumentNullException raised
            /// while emitting is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SqlPivotNameColumnList BuildImpl()
            {
                
                try
                {
                    return SqlEmit.Instance.PivotNameColumnList((this.columns.Builder?.Build()) ?? columns.Value);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
