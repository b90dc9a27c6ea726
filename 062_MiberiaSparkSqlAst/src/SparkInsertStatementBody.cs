/*
 * Models a node with four child slots numbered 0 to 3: the Overwrite keyword, the target table
 * name, the Table keyword and the source table name. The validating constructors check all four
 * for null inside the constructor initializer, while the serializer and error-node paths use
 * overloads that skip that check. Copy, Replace and the Builder never mutate a node; each gets a
 * new one from SparkEmit.Instance. The Serializer writes and reads the children in the same order
 * that GetSlot numbers them. The Builder tracks only the two names and, when it has an origin
 * node, builds by copying that node.
 */
#pragma warning disable 162, 219, 414, 1591, 1718, 0168

using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Spark.Sql.Ast
{
    [Category("DDL Content", true, false)]
    [GrammarElement("OVERWRITE", true, false)]
    public class SparkInsertStatementBody : SqlInsertStatementBody
    {
        /// <summary>
        /// The four children are readonly, so any change means building a new node through Copy,
        /// Replace or the Builder.
        /// </summary>
        public readonly SqlKeyword Overwrite;
        public readonly SqlName NameTargetTable;
        public readonly SqlKeyword Table;
        public readonly SqlName NameSourceTable;

        public const string NodeName = "InsertStatementBody";
        /// <summary>
        /// Each constructor reads this field so that the class's static initializer, and with it
        /// SparkLanguageServices.InitToken, has been evaluated before any instance exists.
        /// </summary>
        private static readonly Nil InitToken = SparkLanguageServices.InitToken;
        /// <summary>
        /// Caches the NodeFactory that the Factory property creates on first access.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always passes overwrite
        /// through, and the null check runs before the filler overload stores anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkInsertStatementBody(SqlKeyword overwrite, SqlName nameTargetTable, SqlKeyword table, SqlName nameSourceTable)
            : this(MemberValidation(overwrite, nameTargetTable, table, nameSourceTable)
              ? overwrite : null, nameTargetTable, table, nameSourceTable, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword overwrite, SqlName nameTargetTable, SqlKeyword table, SqlName nameSourceTable)
        {
            // The first null member in declaration order is the one reported: if overwrite is set
            // but both names are null, the exception names NameTargetTable.
            var __missingMemberName = overwrite == null ? "Overwrite" : nameTargetTable == null ? "NameTargetTable" : table == null ? "Table" : nameSourceTable == null ? "NameSourceTable" : null;
            if(__missingMemberName != null)
            {
                throw new ArgumentNullException(__missingMemberName, "SparkInsertStatementBody must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int only gives this overload a signature distinct from the validating one; it
        /// stores whatever it receives, nulls included, and the Serializer relies on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkInsertStatementBody(SqlKeyword overwrite, SqlName nameTargetTable, SqlKeyword table, SqlName nameSourceTable, int __filler)
            : base(0)
        {
            _ = InitToken;

            Overwrite = overwrite;
            NameTargetTable = nameTargetTable;
            Table = table;
            NameSourceTable = nameSourceTable;
        }

        [ExcludeFromCodeCoverage]
        internal SparkInsertStatementBody(SqlKeyword overwrite, SqlName nameTargetTable, SqlKeyword table, SqlName nameSourceTable, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(overwrite, nameTargetTable, table, nameSourceTable) ? overwrite : null, nameTargetTable, table, nameSourceTable)
        {
        }

        /// <summary>
        /// Passing false to the base marks this as a normal node, whereas the error constructors
        /// below pass true or the caller's flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkInsertStatementBody(ref LocationInfo locationInfo, SqlKeyword overwrite, SqlName nameTargetTable, SqlKeyword table, SqlName nameSourceTable)
            : base(ref locationInfo, false)
        {
            _ = InitToken;

            Overwrite = overwrite;
            NameTargetTable = nameTargetTable;
            Table = table;
            NameSourceTable = nameSourceTable;
        }

        [ExcludeFromCodeCoverage]
        protected SparkInsertStatementBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkInsertStatementBody(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node for a source location with no children; NodeFactory.CreateErrorNode
        /// calls this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkInsertStatementBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SparkInsertStatementBody(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SparkConstants.InsertStatementBody;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
			// Slot indices follow field order, and the Serializer writes the children in this same
			// order.
			switch (index)
		    {
		        case 0: return slot.Fill(Overwrite);
		        case 1: return slot.Fill(NameTargetTable);
		        case 2: return slot.Fill(Table);
		        case 3: return slot.Fill(NameSourceTable);
		        // Any index outside 0 to 3, negative ones included, is rejected, matching
		        // SlotCount.
		        default: throw new ArgumentException("Index out of bounds");
		    }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must stay equal to the number of cases GetSlot handles.
                return 4;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SparkInsertStatementBody, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current name, so Copy cannot clear a member; Overwrite and
        /// Table are always carried over unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkInsertStatementBody Copy(SqlName nameTargetTable = null, SqlName nameSourceTable = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SparkEmit.Instance.CreateInsertStatementBody(Overwrite, nameTargetTable ?? NameTargetTable, Table, nameSourceTable ?? NameSourceTable);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the four children goes through the replacer context, and SparkEmit builds a
            // fresh node from the results.
            return SparkEmit.Instance.CreateInsertStatementBody(ctx.Apply(Overwrite), ctx.Apply(NameTargetTable), ctx.Apply(Table), ctx.Apply(NameSourceTable));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SparkLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Supplies error nodes and builders for the Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkInsertStatementBody, Builder>
        {
            protected override SparkInsertStatementBody CreateErrorNode(ref LocationInfo location)
            {
                return new SparkInsertStatementBody(ref location);
            }

            protected override SparkInsertStatementBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkInsertStatementBody(text);
            }

            public override Builder CreateBuilder(SparkInsertStatementBody node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Serializer reports this constant as its Key; the other node type's serializer uses a
        /// different value.
        /// </summary>
        const long uniqueKey = 639276723765248775L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkInsertStatementBody>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(SparkInsertStatementBody node, SerializerContext ctx)
            {
                    // The order of these writes must match the reads in CreateObject, or the casts
                    // there would receive the wrong child.
                    ctx.Write(node.Overwrite);
                    ctx.Write(node.NameTargetTable);
                    ctx.Write(node.Table);
                    ctx.Write(node.NameSourceTable);
            }

            protected override SparkInsertStatementBody CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so nulls read from the stream are stored without
                // validation; a child of the wrong type fails at its cast.
                return new SparkInsertStatementBody(
                 (SqlKeyword)ctx.Read(),
                 (SqlName)ctx.Read(),
                 (SqlKeyword)ctx.Read(),
                 (SqlName)ctx.Read(),
                0); // End of Parameter list!
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkInsertStatementBody>
        {
            /// <summary>
            /// Only the two names are preloaded from the origin, because the builder has no members
            /// for the keywords.
            /// </summary>
            public Builder(SparkInsertStatementBody origin = null) : base(origin)
            {
                if(origin != null){
                    nameTargetTable.Value = origin.NameTargetTable;
                    nameSourceTable.Value = origin.NameSourceTable;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SparkConstants.InsertStatementBody;
                }

            }

            private BaseBuilder.Member<SqlName> nameTargetTable;
            public SqlName NameTargetTable
            {
                get
                {
                    return nameTargetTable.Value;
                }
                set
                {
                    // Null is rejected at assignment time rather than waiting for BuildImpl.
                    nameTargetTable.SetValue(value ?? throw new ArgumentNullException("value", "NameTargetTable value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for this member from the given factory, so the member can
            /// be built in place instead of assigned directly.
            /// </summary>
            public TBuilder GetNameTargetTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref nameTargetTable);
            }

            public void SetNameTargetTableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                nameTargetTable.SetBuilder(builder, this);
            }

            /// <summary>
            /// Exposes the nameTargetTable member through a proxy that refers back to this
            /// builder's field by reference.
            /// </summary>
            public MemberProxy< SqlName > GetNameTargetTableSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.nameTargetTable);
            }
            private BaseBuilder.Member<SqlName> nameSourceTable;
            public SqlName NameSourceTable
            {
                get
                {
                    return nameSourceTable.Value;
                }
                set
                {
                    nameSourceTable.SetValue(value ?? throw new ArgumentNullException("value", "NameSourceTable value can't be null."), this);
                }
            }

            public TBuilder GetNameSourceTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref nameSourceTable);
            }

            public void SetNameSourceTableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                nameSourceTable.SetBuilder(builder, this);
            }

            public MemberProxy< SqlName > GetNameSourceTableSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.nameSourceTable);
            }
            protected override SparkInsertStatementBody BuildImpl()
            {
                // With an origin, values the builder does not have fall back through Copy to the
                // origin's own names.
                if (Origin != null)
                {
                    return Origin.Copy(nameTargetTable.GetValue(), nameSourceTable.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, only the two names and the collected Comments go to
                        // SparkEmit.
                        return SparkEmit.Instance.InsertStatementBody(nameTargetTable.GetValue(), nameSourceTable.GetValue(), Comments);
                    }
                    catch(ArgumentNullException ex)
                    {
                        // A null member surfaces as ArgumentNullException and is rethrown as the
                        // builder's missing-member exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}

#pragma warning restore 162, 219, 414, 1591, 1718, 0168
