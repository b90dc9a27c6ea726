/*
 * Represents a table reference followed by a PIVOT or UNPIVOT clause, as a table-reference node
 * with two child slots: the source table reference first, then the clause. The internal
 * constructors null-check both children before storing them. Copy, Replace and the Builder each
 * produce a new node, and the Serializer writes the two children and reads them back in the same
 * order. NodeFactory supplies error nodes built from a location or from raw text, and builders
 * started from an existing node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    public class SqlPivotUnpivotTableReference :
        SqlTableReference,
        ISql
    {
        /// <summary>
        /// Slot 0. Since this class itself derives from SqlTableReference, this can be another
        /// SqlPivotUnpivotTableReference, which allows chained clauses in the tree.
        /// </summary>
        public readonly SqlTableReference TableReference;
        
        /// <summary>
        /// Slot 1. It is typed as the abstract clause, so any subclass of SqlPivotUnpivotClause can
        /// be stored here.
        /// </summary>
        public readonly SqlPivotUnpivotClause PivotUnpivot;
        
        public const string NodeName = "PivotUnpivotTableReference";

        /// <summary>
        /// Validates both children inside the constructor initializer. The conditional's null
        /// branch is never reached, because MemberValidation throws instead of returning false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPivotUnpivotTableReference(
            SqlTableReference tableReference,
            SqlPivotUnpivotClause pivotUnpivot)
            : this(MemberValidation(tableReference, pivotUnpivot) ? tableReference : null, pivotUnpivot, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlTableReference tableReference, SqlPivotUnpivotClause pivotUnpivot)
        {
            string memberName = tableReference is null ? SqlTableReference.NodeName :
                pivotUnpivot is null ? "PivotUnpivot" :
                null;
            if (memberName is not null)
            {
                throw new System.ArgumentNullException(memberName, "SqlPivotUnpivotTableReference must not contain null members.");
            }
            
            return true;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotUnpivotTableReference(SqlTableReference tableReference, SqlPivotUnpivotClause pivotUnpivot, int __filler) : base(0)
        {
            TableReference = tableReference;
            PivotUnpivot = pivotUnpivot;
        }

        /// <summary>
        /// The validating overload that also records the source location and passes false as the
        /// error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPivotUnpivotTableReference(SqlTableReference tableReference, SqlPivotUnpivotClause pivotUnpivot, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tableReference, pivotUnpivot) ? tableReference : null, pivotUnpivot)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotUnpivotTableReference(
            ref LocationInfo locationInfo, 
            SqlTableReference tableReference,
            SqlPivotUnpivotClause pivotUnpivot)
            : base(ref locationInfo, false)
        {
            TableReference = tableReference;
            PivotUnpivot = pivotUnpivot;
        }

        /// <summary>
        /// Passes the caller's error flag through and sets neither child.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotUnpivotTableReference(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        {}

        /// <summary>
        /// NodeFactory builds error nodes from raw text through this constructor; both children
        /// stay null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPivotUnpivotTableReference(Sequence<PlainAtom> text) :
            base(text)
        {}

        /// <summary>
        /// Passes true as the error flag and leaves both children null; CreateErrorNode(ref
        /// LocationInfo) uses it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPivotUnpivotTableReference(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotUnpivotTableReference(PlainAtom node) : 
            base(node)
        {}


        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.PivotUnpivotTableReference; }
        }

        /// <summary>
        /// Index 0 is TableReference and index 1 is PivotUnpivot, matching a SlotCount of 2. Any
        /// other index, such as 2 or -1, falls to the else branch and throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(TableReference);
            }
            if (index == 1)
            {
                return slot.Fill(PivotUnpivot);
            }
            else
            {
                throw new System.ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Created on the first read of Factory and kept for later reads.
        /// </summary>
        private static Factory<SqlPivotUnpivotTableReference,SqlPivotUnpivotTableReference.Builder> factory;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlPivotUnpivotTableReference,SqlPivotUnpivotTableReference.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Null arguments keep the current children: Copy(pivotUnpivot: c) keeps TableReference and
        /// swaps only the clause. Neither child can be cleared through Copy. TrackCopy then
        /// receives the new node and the optional token source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlPivotUnpivotTableReference Copy(
            SqlTableReference tableReference = null,
            SqlPivotUnpivotClause pivotUnpivot = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreatePivotUnpivotTableReference(
                tableReference ?? TableReference,
                pivotUnpivot ?? PivotUnpivot);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Both children go through the replacer context, in slot order, before a new node is
        /// created; this instance stays as it is.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreatePivotUnpivotTableReference(ctx.Apply(TableReference), ctx.Apply(PivotUnpivot));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory :
            Factory<SqlPivotUnpivotTableReference,SqlPivotUnpivotTableReference.Builder>
        {
            protected override SqlPivotUnpivotTableReference CreateErrorNode(ref LocationInfo location)
            {
                return new SqlPivotUnpivotTableReference(ref location);
            }

            protected override SqlPivotUnpivotTableReference CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlPivotUnpivotTableReference(text);
            }

            public override Builder CreateBuilder(SqlPivotUnpivotTableReference node)
            {
                return new Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer :
            CompoundSerializer<SqlPivotUnpivotTableReference>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes TableReference, then PivotUnpivot. CreateObject must read them back in
            /// exactly this order.
            /// </summary>
            protected override void WriteChildren(
                SqlPivotUnpivotTableReference node, 
                SerializerContext ctx)
            {
                ctx.Write(node.TableReference);
                ctx.Write(node.PivotUnpivot);
            }

            /// <summary>
            /// Casts each value read to the expected child type, in write order, and uses the
            /// filler constructor, which does not call MemberValidation.
            /// </summary>
            protected override SqlPivotUnpivotTableReference CreateObject(SerializerContext ctx)
            {
                return new SqlPivotUnpivotTableReference(
                    (SqlTableReference)ctx.Read(),
                    (SqlPivotUnpivotClause)ctx.Read(),
                    0);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder :
            CompoundBuilder<SqlPivotUnpivotTableReference>
        {
            /// <summary>
            /// Started from an existing node, the builder seeds both members with that node's
            /// children, and BuildImpl then copies from that node.
            /// </summary>
            public Builder(SqlPivotUnpivotTableReference origin = null) :
                base(origin)
            {
                if (origin is not null)
                {
                    tableReference.Value = origin.TableReference;
                    pivotUnpivot.Value = origin.PivotUnpivot;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.PivotUnpivotTableReference;
                }
            }

            private BaseBuilder.Member<SqlTableReference> tableReference;

            public SqlTableReference TableReference
            {
                get
                {
                    return tableReference.Value;
                }
                set
                {
                    // Rejects null, so a member only lacks a value if it is never set.
                    tableReference.SetValue(
                        value ?? throw new System.ArgumentNullException("value", "TableReference value can't be null."),
                        this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the table reference. The member is passed by ref so the
            /// base builder can update it in place; TNode narrows which SqlTableReference subtype
            /// is built.
            /// </summary>
            public TBuilder GetTableReferenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode :
                    SqlTableReference
                where TBuilder :
                    Zenletia.Common.AST.BaseBuilder,
                    IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlTableReference, TNode, TBuilder>(factory, ref tableReference);
            }

            /// <summary>
            /// Attaches an existing builder to the tableReference member instead of a finished
            /// node.
            /// </summary>
            public void SetTableReferenceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode :
                    SqlTableReference
            {
                tableReference.SetBuilder(builder, this);
            }

            /// <summary>
            /// A proxy over the tableReference field through a ref-returning accessor, so it works
            /// on this builder's own field rather than on a copy.
            /// </summary>
            public MemberProxy<SqlTableReference> GetTableReferenceSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlTableReference>(this, new BaseBuilder.MemberAccessor<SqlTableReference, Builder>(builder => ref builder.tableReference));
            }

            private BaseBuilder.Member<SqlPivotUnpivotClause> pivotUnpivot;

            public SqlPivotUnpivotClause PivotUnpivot
            {
                get
                {
                    return pivotUnpivot.Value;
                }
                set
                {
                    // The same null rule as the TableReference setter.
                    pivotUnpivot.SetValue(
                        value ?? throw new System.ArgumentNullException("value", "PivotUnpivot value can't be null."),
                        this);
                }
            }

            /// <summary>
            /// Like GetTableReferenceBuilder, but for slot 1; TNode may be any concrete
            /// SqlPivotUnpivotClause subtype.
            /// </summary>
            public TBuilder GetPivotUnpivotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode :
                    SqlPivotUnpivotClause
                where TBuilder :
                    Zenletia.Common.AST.BaseBuilder,
                    IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlPivotUnpivotClause, TNode, TBuilder>(factory, ref pivotUnpivot);
            }

            public void SetPivotUnpivotBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode :
                    SqlPivotUnpivotClause
            {
                pivotUnpivot.SetBuilder(builder, this);
            }

            /// <summary>
            /// A proxy over the pivotUnpivot field, built the same way as GetTableReferenceSlot.
            /// </summary>
            public MemberProxy<SqlPivotUnpivotClause> GetPivotUnpivotSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlPivotUnpivotClause>(this, new BaseBuilder.MemberAccessor<SqlPivotUnpivotClause, Builder>(builder => ref builder.pivotUnpivot));
            }

            /// <summary>
            /// With an origin, Copy is used, so any member whose GetValue() yields null keeps the
            /// origin's child through Copy's null fallback. Without an origin, SqlEmit creates the
            /// node, and an ArgumentNullException it throws is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SqlPivotUnpivotTableReference BuildImpl()
            {
                if (Origin is not null)
                    return Origin.Copy(tableReference.GetValue(), pivotUnpivot.GetValue(), CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.PivotUnpivotTableReference(tableReference.GetValue(), pivotUnpivot.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Returned by Serializer.Key as this type's serializer key. It differs from the key
        /// declared in SqlPivotSingleColumn.
        /// </summary>
        private const long uniqueKey = 639276723486352733L;
    }
}
