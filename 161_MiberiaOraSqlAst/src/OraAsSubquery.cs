/*
 * Represents an AS clause followed by a subquery as an immutable syntax-tree node with two
 * children: the AS keyword and a SqlSubQuery. The internal constructors reject null children
 * before any field is assigned. The protected constructors store the children unchecked or build
 * error nodes. Tree walkers reach the children through GetSlot, Copy and Replace build new nodes
 * through OraEmit, and the nested Serializer writes and reads the children in slot order. The
 * mutable Builder only exposes the subquery and then rebuilds the node, either by copying its
 * origin or by emitting a fresh one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraAsSubquery : OraCompound
    {
        /// <summary>
        /// Slot 0. The Builder has no member for it, so a node built from an origin keeps the
        /// origin's keyword.
        /// </summary>
        public readonly SqlKeyword Aas;
        /// <summary>
        /// Slot 1. The Builder's setter rejects null for this child.
        /// </summary>
        public readonly SqlSubQuery TableSubquery;
        public const string NodeName = "AsSubquery";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always passes aas through
        /// unchanged. It is there only so the null checks run before the chained constructor stores
        /// anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAsSubquery(SqlKeyword aas, SqlSubQuery tableSubquery)
            : this((MemberValidation(aas, tableSubquery)) ? aas : null, tableSubquery, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword aas, SqlSubQuery tableSubquery)
        {
            // Aas is checked first, so if both arguments are null the exception names Aas.
            if (aas == null)
            {
#pragma warning disable S3928
                throw new ArgumentNullException("Aas", "OraAsSubquery must not contain null members.");
            }
            if (tableSubquery == null)
            {
                throw new ArgumentNullException("TableSubquery", "OraAsSubquery must not contain null members.");
#pragma warning restore S3928
            }
            return true;
        }

        /// <summary>
        /// Stores the children without checks. The serializer uses this overload, and the unused
        /// int only keeps its signature apart from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAsSubquery(SqlKeyword aas, SqlSubQuery tableSubquery, int __filler)
            : base(default(int))
        {
            this.Aas = aas;
            this.TableSubquery = tableSubquery;
        }

        /// <summary>
        /// Same null checks as the two-argument constructor, but the node also records where it
        /// came from.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAsSubquery(SqlKeyword aas, SqlSubQuery tableSubquery, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(aas, tableSubquery)) ? aas : null, tableSubquery)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAsSubquery(ref LocationInfo locationInfo, SqlKeyword aas, SqlSubQuery tableSubquery)
            : base(ref locationInfo, isError: false)
        {
            this.Aas = aas;
            this.TableSubquery = tableSubquery;
        }

        [ExcludeFromCodeCoverage]
        protected OraAsSubquery(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, with no children assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAsSubquery(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node. isError is always true here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAsSubquery(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAsSubquery(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AsSubquery;

        /// <summary>
        /// Index 0 yields the keyword as an Atom and index 1 the subquery as an ICompound. Any
        /// other index throws, which matches SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Aas);
                case 1:
                    return slot.Fill((ICompound)TableSubquery);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<OraAsSubquery, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Keeps Aas and replaces the subquery only when one is given. For example, Copy() reuses
        /// both current children, while Copy(s) pairs the existing Aas with s. The new node is then
        /// registered with the tracker.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAsSubquery Copy(SqlSubQuery tableSubquery = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var temp = OraEmit.Instance.CreateAsSubquery(Aas, tableSubquery ?? TableSubquery);
            TrackCopy(temp, trackerTokenSource);
            return temp;
        }

        /// <summary>
        /// Passes each child through the replacer context in slot order and emits a new node from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateAsSubquery(
                ctx.Apply<SqlKeyword>(Aas),
                ctx.Apply<SqlSubQuery>(TableSubquery));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAsSubquery, Builder>
        {
            protected override OraAsSubquery CreateErrorNode(ref LocationInfo location)
            {
                return new OraAsSubquery(ref location);
            }

            protected override OraAsSubquery CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAsSubquery(text);
            }

            public override Builder CreateBuilder(OraAsSubquery node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAsSubquery>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject: keyword first, then
            /// subquery.
            /// </summary>
            protected override void WriteChildren(OraAsSubquery node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Aas);
                ctx.Write<SqlSubQuery>(node.TableSubquery);
            }

            protected override OraAsSubquery CreateObject(SerializerContext ctx)
            {
                var Aas = (SqlKeyword)ctx.Read();
                var TableSubquery = (SqlSubQuery)ctx.Read();
                // Uses the unchecked constructor, so children that deserialize as null are stored
                // as they are.
                return new OraAsSubquery(Aas, TableSubquery, 0);
            }
        }
        private const long uniqueKey = 639276723778423714;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAsSubquery>
        {
            /// <summary>
            /// Only the subquery is taken from the origin. The keyword stays on the origin and is
            /// reused by Copy in BuildImpl.
            /// </summary>
            public Builder(OraAsSubquery origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    tableSubquery.Value = origin.TableSubquery;
                }
            }

            public override int TypeId => OraConstants.AsSubquery;
            public SqlSubQuery TableSubquery
            {
                get
                {
                    return tableSubquery.Value;
                }
                set
                {
                    tableSubquery.SetValue(value ?? throw new System.ArgumentNullException("value", "TableSubquery value can't be null."), this);
                }
            }

            public TBuilder GetTableSubqueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSubQuery where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref tableSubquery);
            }

            public void SetTableSubqueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSubQuery
            {
                tableSubquery.SetBuilder(builder, this);
            }

            public MemberProxy<SqlSubQuery> GetTableSubquerySlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.tableSubquery);
            }

            private BaseBuilder.Member<SqlSubQuery> tableSubquery;

            /// <summary>
            /// With an origin, the build goes through Copy, so the origin's keyword is kept.
            /// Without one, it goes through OraEmit's AsSubquery with the collected comments, and
            /// any ArgumentNullException from that call is rethrown as the exception
            /// GetMissingMemberException returns.
            /// </summary>
            protected override OraAsSubquery BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(tableSubquery.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.AsSubquery(tableSubquery.GetValue(), Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
