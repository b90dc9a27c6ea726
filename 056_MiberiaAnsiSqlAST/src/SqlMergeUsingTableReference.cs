/*
 * Wraps one table reference as the table source of a merge's using clause, and exposes that
 * reference's name and alias. The public constructors reject a null reference. The protected ones
 * skip that check, and the factory uses them to make error nodes with no child. The single child
 * is reachable through slot 0, written and read back by the nested serializer, and rebuilt through
 * SqlEmit by Copy and Replace. The nested Builder collects the child and either copies its origin
 * node or emits a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    //1 slot node class
    public class SqlMergeUsingTableReference : SqlMergeUsing, ISqlMergeUsingTableSource
    {
        public readonly SqlTableReference TableReference;

        public const string NodeName = "MergeUsingTableReference";

        public ISqlName GetUsingTable()
        {
            // The as-cast yields null when the child doesn't implement ISqlTableReference, so this
            // returns null instead of throwing; an error node's null child also gives null.
            return (TableReference as ISqlTableReference)?.GetName();
        }

        public ISqlName GetUsingAlias()
        {
            // Same null rules as GetUsingTable, applied to the alias.
            return (TableReference as ISqlTableReference)?.GetTableAlias();
        }

        /// <summary>
        /// Validation runs inside the constructor-chain argument, so a null reference throws before
        /// any base constructor runs; the 0 selects the unvalidated overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMergeUsingTableReference(SqlTableReference tableReference) :
            this(MemberValidation(tableReference) ? tableReference : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlTableReference tableReference)
        {
            var exception = tableReference == null ? new System.ArgumentNullException("TableReference", "SqlMergeUsingTableReference must not contain null members.") : null;
            if (exception != null) {
                throw exception;
            }
            return true;
        }

        /// <summary>
        /// __filler exists only to give this overload a signature distinct from the validated
        /// internal constructor; it stores the child unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMergeUsingTableReference(SqlTableReference tableReference, int __filler) : 
            base(0)
        {
            this.TableReference = tableReference;
        }

        /// <summary>
        /// Location-aware variant of the validated constructor; the base receives isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMergeUsingTableReference(SqlTableReference tableReference, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(tableReference) ? tableReference : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlMergeUsingTableReference(ref LocationInfo locationInfo, SqlTableReference tableReference) :
            base(ref locationInfo, false)
        {
            this.TableReference = tableReference;
        }

        /// <summary>
        /// Leaves TableReference null, so only the error flag and the location describe the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMergeUsingTableReference(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory; TableReference stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlMergeUsingTableReference(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlMergeUsingTableReference(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlMergeUsingTableReference(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.MergeUsingTableReference;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, matching SlotCount of 1; on error nodes this slot holds a
            // null TableReference.
            if (index == 0)
            {
                return slot.Fill(TableReference);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on first access to Factory and cached in this static field afterwards.
        /// </summary>
        static Factory<SqlMergeUsingTableReference, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlMergeUsingTableReference, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlMergeUsingTableReference, Builder>
        {
            protected override SqlMergeUsingTableReference CreateErrorNode(ref LocationInfo location)
            {
                return new SqlMergeUsingTableReference(ref location);
            }

            protected override SqlMergeUsingTableReference CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlMergeUsingTableReference(text);
            }

            public override Builder CreateBuilder(SqlMergeUsingTableReference node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlMergeUsingTableReference>
        {
            /// <summary>
            /// Returns the fixed uniqueKey constant that this serializer reports for the node type.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlMergeUsingTableReference node, SerializerContext ctx)
            {
                // CreateObject reads the child back in the same single-item order used here.
                ctx.Write(node.TableReference);
            }

            protected override SqlMergeUsingTableReference CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so a null child read from the stream is
                // accepted rather than rejected.
                return new SqlMergeUsingTableReference((SqlTableReference)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723486054428L;


        [ExcludeFromCodeCoverage]
        public SqlMergeUsingTableReference Copy(SqlTableReference tableReference = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current child", so Copy cannot clear the reference;
            // the new node is built through SqlEmit.
            var newCopy = SqlEmit.Instance.CreateMergeUsingTableReference(tableReference ?? this.TableReference);
            TrackCopy(newCopy, trackerTokenSource);
            return newCopy;
        }


        /// <summary>
        /// Applies the replacer context to the child and emits a new node with the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateMergeUsingTableReference(ctx.Apply(TableReference));
        }

        //1 slot class builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlMergeUsingTableReference>
        {
            BaseBuilder.Member<SqlTableReference> tableReference;

            /// <summary>
            /// Seeds the member from origin so an unchanged builder rebuilds the same child.
            /// </summary>
            public Builder(SqlMergeUsingTableReference origin = null) : base(origin)
            {
                if (origin != null)
                {
                    tableReference.Value = origin.TableReference;
                }
            }

            public override int TypeId => SqlConstants.MergeUsingTableReference;

            public SqlTableReference TableReference
            {
                get { return tableReference.Value; }
                // Null is refused here, so a builder can only lack a value if it was never set.
                set { tableReference.SetValue((value ?? throw new System.ArgumentNullException("value", "TableReference value can't be null.")), this); }
            }

            public TBuilder GetTableReferenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTableReference where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref tableReference);
            }

            public void SetTableReferenceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableReference
            {
                tableReference.SetBuilder(builder, this);
            }

            public MemberProxy<SqlTableReference> GetTableReferenceSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own member
                // field rather than a copy of it.
                return CreateMemberProxy<Builder, SqlTableReference>(this, (Builder builder) => ref builder.tableReference);
            }

            protected override SqlMergeUsingTableReference BuildImpl()
            {
                // With an origin, the result is a tracked copy carrying CopyTrackerToken; without
                // one, a fresh node is emitted.
                if (Origin != null)
                {
                    return Origin.Copy(tableReference.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.MergeUsingTableReference(tableReference.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null child surfaces as ArgumentNullException from SqlEmit and is rethrown
                    // as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
