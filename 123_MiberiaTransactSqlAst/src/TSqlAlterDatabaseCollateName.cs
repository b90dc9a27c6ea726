/*
 * Defines the syntax tree node for the COLLATE option of ALTER DATABASE, wrapping a single
 * SqlCollate child, and is one implementation of ITSqlAlterDatabaseOptions. Constructors either
 * validate that the child is not null or, for serialization and error nodes, assign it without
 * checks. Copy and Replace create new nodes through TSqlEmit. The nested Serializer writes and
 * reads the one child under a fixed key. The Builder holds the child as a member slot and emits a
 * new node from it when built.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Implements ITSqlAlterDatabaseOptions, so an instance can fill the DatabaseOptions member of
    /// TSqlAlterDatabase.
    /// </summary>
    public class TSqlAlterDatabaseCollateName : TSqlCompound, ITSqlAlterDatabaseOptions, ITSqlCompound, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, Miberia.AnsiSql.AST.ISql
    {
        public readonly SqlCollate CollateDatabaseName;

        public const string NodeName = "AlterDatabaseCollateName";

        /// <summary>
        /// Created on first access to the Factory property and reused after that.
        /// </summary>
        private static TSqlAlterDatabaseCollateName.NodeFactory factory;

        private const long uniqueKey = 639276723841987572L;

        [ExcludeFromCodeCoverage]
        internal TSqlAlterDatabaseCollateName(SqlCollate collateDatabaseName)
            : this(MemberValidation(collateDatabaseName) ? collateDatabaseName : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterDatabaseCollateName(SqlCollate collateDatabaseName, int __filler)
            : base(0)
        {
            CollateDatabaseName = collateDatabaseName;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlAlterDatabaseCollateName(SqlCollate collateDatabaseName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(collateDatabaseName) ? collateDatabaseName : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterDatabaseCollateName(ref LocationInfo locationInfo, SqlCollate collateDatabaseName)
            : base(ref locationInfo, false)
        {
            CollateDatabaseName = collateDatabaseName;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterDatabaseCollateName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterDatabaseCollateName(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterDatabaseCollateName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterDatabaseCollateName(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.AlterDatabaseCollateName;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.CollateDatabaseName);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlCollate collateDatabaseName)
        {
            // With a single member, the exception names "CollateDatabaseName" whenever the
            // argument is null.
            string memberName = ((collateDatabaseName == null) ? "CollateDatabaseName" : null);
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "TSqlAlterDatabaseCollateName must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlAlterDatabaseCollateName, TSqlAlterDatabaseCollateName.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new TSqlAlterDatabaseCollateName.NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public TSqlAlterDatabaseCollateName Copy(SqlName collationName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The child's Copy receives the tracker source as well, so both the inner copy and the
            // new node can be tracked.
            TSqlAlterDatabaseCollateName result = TSqlEmit.Instance.CreateAlterDatabaseCollateName(this.CollateDatabaseName.Copy(collationName, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to the one child and emits a new node from the result.
            return TSqlEmit.Instance.CreateAlterDatabaseCollateName(ctx.Apply(this.CollateDatabaseName));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlAlterDatabaseCollateName, TSqlAlterDatabaseCollateName.Builder>
        {
            protected override TSqlAlterDatabaseCollateName CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlAlterDatabaseCollateName(ref location);
            }

            protected override TSqlAlterDatabaseCollateName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlAlterDatabaseCollateName(text);
            }

            public override TSqlAlterDatabaseCollateName.Builder CreateBuilder(TSqlAlterDatabaseCollateName node)
            {
                return new TSqlAlterDatabaseCollateName.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlAlterDatabaseCollateName>
        {
            /// <summary>
            /// Must match uniqueKey and stay distinct across node types, because serialization
            /// looks up the delegate by it.
            /// </summary>
            public override long Key
            {
                get
                {
                    return 639276723841987572L;
                }
            }

            protected override void WriteChildren(TSqlAlterDatabaseCollateName node, SerializerContext ctx)
            {
                // The single child is written, and then read back in CreateObject without
                // validation.
                ctx.Write<SqlCollate>(node.CollateDatabaseName);
            }

            protected override TSqlAlterDatabaseCollateName CreateObject(SerializerContext ctx)
            {
                return new TSqlAlterDatabaseCollateName((SqlCollate)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlAlterDatabaseCollateName>
        {
            public Builder(TSqlAlterDatabaseCollateName origin = null)
                : base(origin)
            {
                // Copies the origin's collation into the member slot, and a new builder starts
                // empty.
                if (origin != null)
                {
                    this.collateDatabaseName.Value = origin.CollateDatabaseName;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.AlterDatabaseCollateName;
                }
            }

            public SqlCollate CollateDatabaseName
            {
                get
                {
                    return this.collateDatabaseName.Value;
                }
                set
                {
                    // Null is rejected here, so clearing the collation through the property is not
                    // possible.
                    this.collateDatabaseName.SetValue(value ?? throw new ArgumentNullException("value", $"{nameof(CollateDatabaseName)} value can't be null."), this);
                }
            }

            public TBuilder GetCollateDatabaseNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCollate where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a typed builder for the collation slot, created through the given
                // factory and stored in the member.
                return this.GetBuilder<SqlCollate, TNode, TBuilder>(factory, ref this.collateDatabaseName);
            }

            public void SetCollateDatabaseNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCollate
            {
                this.collateDatabaseName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCollate> GetCollateDatabaseNameSlot()
            {
                // Exposes the collateDatabaseName member by ref through a proxy for generic slot
                // editing.
                return CreateMemberProxy<TSqlAlterDatabaseCollateName.Builder, SqlCollate>(this, new MemberAccessor<SqlCollate, TSqlAlterDatabaseCollateName.Builder>((TSqlAlterDatabaseCollateName.Builder builder) => ref builder.collateDatabaseName));
            }

            /// <summary>
            /// Always emits a fresh node, even when the builder has an origin, so an unchanged
            /// builder still produces a new instance.
            /// </summary>
            protected override TSqlAlterDatabaseCollateName BuildImpl()
            {
                try
                {
                    return TSqlEmit.Instance.AlterDatabaseCollateName(this.collateDatabaseName.GetValue());
                }
                catch(ArgumentNullException ex)
                {
                    // A null collation reaching TSqlEmit is reported as the base builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }

            private BaseBuilder.Member<SqlCollate> collateDatabaseName;
        }
    }
}
