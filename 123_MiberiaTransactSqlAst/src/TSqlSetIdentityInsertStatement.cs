/*
 * Models a T-SQL SET statement as an immutable syntax-tree node with four children in a fixed
 * order: the SET keyword, an Identity_insert keyword, a table name and an argument expression. The
 * internal constructors run MemberValidation inside the constructor chain, so a null child throws
 * ArgumentNullException before the base constructor runs; the protected constructors skip that
 * check and serve error nodes and deserialization. GetSlot, Serializer, Replace and Copy all walk
 * the children in the same order. Copy, Replace and the nested Builder never mutate a node; they
 * produce a new one through TSqlEmit.Instance.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlSetIdentityInsertStatement
        : TSqlSetStatement
    {
        public readonly TSqlKeyword Identity_insert;
        public readonly SqlName TableName;
        public readonly SqlExpr Argument;

        public const string NodeName = "SetIdentityInsertStatement";
        /// <summary>
        /// Starts null and is created on the first read of Factory; that one instance is then
        /// reused.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as Serializer.Key to tell this node type apart from other serializer delegates.
        /// </summary>
        private const long uniqueKey = 639276723842579300L;
        
        [ExcludeFromCodeCoverage]
        internal TSqlSetIdentityInsertStatement(SqlKeyword @set, TSqlKeyword identity_insert, SqlName tableName, SqlExpr argument)
            : this(MemberValidation(@set, identity_insert, tableName, argument) ? @set : default, identity_insert, tableName, argument, 0)
        {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @set, TSqlKeyword identity_insert, SqlName tableName, SqlExpr argument)
        {
            
            // Checks run from first slot to last, and only the first null is reported. For
            // example, if tableName and argument are both null, the exception names "TableName".
            var memberName = @set is null ? "Set"
                    : identity_insert is null ? "Identity_insert"
                    : tableName is null ? "TableName"
                    : argument is null ? "Argument"
                    : default;
            if (memberName != default)
            {
                throw new ArgumentNullException(memberName, "TSqlSetIdentityInsertStatement must not contain null members.");
            }
            
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only keeps this signature apart from the validating
        /// internal constructor. Nothing here checks for nulls, so Serializer.CreateObject can
        /// rebuild a node without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetIdentityInsertStatement(SqlKeyword @set, TSqlKeyword identity_insert, SqlName tableName, SqlExpr argument, int __filler)
            : base(@set, 0)
        {
            Identity_insert = identity_insert;
            TableName = tableName;
            Argument = argument;
        }

        /// <summary>
        /// This constructor validates like the one above and also carries source location
        /// information to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetIdentityInsertStatement(SqlKeyword @set, TSqlKeyword identity_insert, SqlName tableName, SqlExpr argument, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@set, identity_insert, tableName, argument) ? @set : default, identity_insert, tableName, argument)
        {}

        [ExcludeFromCodeCoverage]
        protected TSqlSetIdentityInsertStatement(ref LocationInfo locationInfo, SqlKeyword @set, TSqlKeyword identity_insert, SqlName tableName, SqlExpr argument)
            : base(ref locationInfo, @set)
        {
            Identity_insert = identity_insert;
            TableName = tableName;
            Argument = argument;
        }


        /// <summary>
        /// The error-node constructors leave all three child fields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetIdentityInsertStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal TSqlSetIdentityInsertStatement(Sequence<PlainAtom> text)
            : base(text) {}

        /// <summary>
        /// Creates an error node with isError set to true; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlSetIdentityInsertStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected TSqlSetIdentityInsertStatement(PlainAtom node) : base(node) {}
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.SetIdentityInsertStatement; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            // Slot order 0 to 3 must match the order in WriteChildren, CreateObject and Replace.
            case 0: return slot.Fill(Set);
            case 1: return slot.Fill(Identity_insert);
            case 2: return slot.Fill(TableName);
            case 3: return slot.Fill(Argument);
            default:
               // Any index outside 0 to 3 lands here, which agrees with SlotCount of 4.
               throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 4;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlSetIdentityInsertStatement, Builder> Factory { 
            get {
                return factory ??= new NodeFactory();
            }
        }

        /// <summary>
        /// Lets callers that only hold the TSqlSetStatement base type copy this node with every
        /// child kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlSetStatement CopySetStatement(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TSqlSetIdentityInsertStatement Copy(SqlName tableName = default, SqlExpr argument = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null or omitted argument keeps the current child, so Copy can replace children but
            // never clear them. Set and Identity_insert are always carried over unchanged.
            var result = TSqlEmit.Instance.CreateSetIdentityInsertStatement(
              Set, Identity_insert, tableName ?? TableName, argument ?? Argument
            );
            // Records the link between this node and the new copy, using the supplied token
            // source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, this passes all four children through the replacer, including both
            // keywords.
            return TSqlEmit.Instance.CreateSetIdentityInsertStatement(
              ctx.Apply(Set), ctx.Apply(Identity_insert), ctx.Apply(TableName), ctx.Apply(Argument)
            );
        }

        // Inner classes
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlSetIdentityInsertStatement, Builder> {
            /// <summary>
            /// Both overloads build error nodes, one from a location and one from raw text.
            /// </summary>
            protected override TSqlSetIdentityInsertStatement CreateErrorNode(ref LocationInfo location)
            { return new TSqlSetIdentityInsertStatement(ref location); }

            protected override TSqlSetIdentityInsertStatement CreateErrorNode(Sequence<PlainAtom> text)
            { return new TSqlSetIdentityInsertStatement(text); }
            
            public override Builder CreateBuilder(TSqlSetIdentityInsertStatement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<TSqlSetIdentityInsertStatement>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlSetIdentityInsertStatement node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, because reads are
                // positional casts.
                ctx.Write(node.Set);
                ctx.Write(node.Identity_insert);
                ctx.Write(node.TableName);
                ctx.Write(node.Argument);
            }

            protected override TSqlSetIdentityInsertStatement CreateObject(SerializerContext ctx)
            {
                // Reads four children and casts them in slot order. This goes through the
                // non-validating constructor, so nulls are not checked here.
                return new TSqlSetIdentityInsertStatement((SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlSetIdentityInsertStatement>, IAstBuilder<TSqlSetIdentityInsertStatement>
        {
            /// <summary>
            /// The table name and argument are each held as a Member, which can hold a value or a
            /// nested builder. The two keywords are not stored in the builder at all.
            /// </summary>
            private Member<SqlName> tableName;
            private Member<SqlExpr> argument;
            
            public Builder(TSqlSetIdentityInsertStatement origin = default(TSqlSetIdentityInsertStatement)) 
                 : base(origin)
            {
                // With an origin, the builder starts from that node's table name and argument.
                if (origin != null)
                {
                    tableName.Value = origin.TableName;
                    argument.Value = origin.Argument;
                }
            }
            
            public override int TypeId { get { return TSqlConstants.SetIdentityInsertStatement; } }
            public SqlName TableName { 
                get { return tableName.Value; }
                set {
                    // The setter rejects null and passes the builder itself to SetValue.
                    tableName.SetValue(value ?? throw new ArgumentNullException("value", "TableName value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a nested builder for the table-name child, created from the given factory.
            /// </summary>
            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref tableName);
            }

            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
                => tableName.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a ref to the field, so the proxy reads and writes the
            /// builder's own Member slot.
            /// </summary>
            public MemberProxy<SqlName> GetTableNameSlot() => CreateMemberProxy(this, static builder => ref builder.tableName);
            public SqlExpr Argument { 
                get { return argument.Value; }
                set {
                    argument.SetValue(value ?? throw new ArgumentNullException("value", "Argument value can't be null."), this);
                }
            }
            
            public TBuilder GetArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref argument);
            }

            public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
                => argument.SetBuilder(builder, this);

            public MemberProxy<SqlExpr> GetArgumentSlot() => CreateMemberProxy(this, static builder => ref builder.argument);
            
            /// <summary>
            /// With an origin, the node is rebuilt through Copy. A member whose GetValue returns
            /// null falls back to the origin's child, and both keywords come from the origin.
            /// </summary>
            protected override TSqlSetIdentityInsertStatement BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(tableName: tableName.GetValue(), argument: argument.GetValue(), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the table name, argument and Comments are passed to
                    // the emitter. An ArgumentNullException from a missing member is turned into
                    // the exception returned by GetMissingMemberException.
                    return TSqlEmit.Instance.SetIdentityInsertStatement(tableName.GetValue(), argument.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
