/*
 * An immutable syntax node, a kind of SqlAlterColumnAction, that wraps exactly one
 * SqlSetColumnDefaultClause child. The internal constructors reject a null child through
 * MemberValidation before a protected constructor stores it. Other constructors create error nodes
 * from a location or from raw text. The single child is exposed as slot 0 and serialized as the
 * only child. Copy and Replace rebuild the node through SqlEmit.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST {
    public partial class SqlTableSetColumnDefaultClause : SqlAlterColumnAction {

        public readonly SqlSetColumnDefaultClause DefaultClause;
        public const string NodeName = "TableSetColumnDefaultClause";

        [ExcludeFromCodeCoverage]
        internal SqlTableSetColumnDefaultClause(SqlSetColumnDefaultClause defaultClause) : this(MemberValidation(defaultClause) ? defaultClause : default(SqlSetColumnDefaultClause),0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlSetColumnDefaultClause defaultClause)
        {
            string missingMember = 
                (defaultClause == null) ? "DefaultClause" :
                null;
            if(missingMember != null) {
                throw new ArgumentNullException(missingMember, "SqlTableSetColumnDefaultClause must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableSetColumnDefaultClause(SqlSetColumnDefaultClause defaultClause, int __filler) : base(0) {
            this.DefaultClause = defaultClause;
        }
        [ExcludeFromCodeCoverage]
        internal SqlTableSetColumnDefaultClause(SqlSetColumnDefaultClause defaultClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(defaultClause) ? defaultClause : default(SqlSetColumnDefaultClause)) {}

        [ExcludeFromCodeCoverage]
        protected SqlTableSetColumnDefaultClause(ref LocationInfo locationInfo, SqlSetColumnDefaultClause defaultClause) : base(ref locationInfo, false) {
            DefaultClause = defaultClause;
        }
        [ExcludeFromCodeCoverage]
        protected SqlTableSetColumnDefaultClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected internal SqlTableSetColumnDefaultClause(Sequence<PlainAtom> text) : base(text) {
            Debug.Assert(!Empty);
        }


        [ExcludeFromCodeCoverage]
        protected internal SqlTableSetColumnDefaultClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected SqlTableSetColumnDefaultClause(PlainAtom node) : base(node) {
            Debug.Assert(!Empty);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get => SqlConstants.TableSetColumnDefaultClause; }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(DefaultClause);
			}
			throw new ArgumentException("Index out of bounds");
		}

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        static NodeFactory factory = null;
        /// <summary>
        /// The NodeFactory is created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlTableSetColumnDefaultClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlTableSetColumnDefaultClause, Builder> {
            protected override SqlTableSetColumnDefaultClause CreateErrorNode(ref LocationInfo location) {
                return new SqlTableSetColumnDefaultClause(ref location);
            }

            protected override SqlTableSetColumnDefaultClause CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlTableSetColumnDefaultClause(text);
            }

            public override Builder CreateBuilder(SqlTableSetColumnDefaultClause node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Key reported by the Serializer so that serialized data can be matched to this node type.
        /// </summary>
        const long uniqueKey = 639276723485101953L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlTableSetColumnDefaultClause> {
            public override long Key { get => uniqueKey; }
            
            protected override void WriteChildren(SqlTableSetColumnDefaultClause node, SerializerContext ctx) {
                ctx.Write(node.DefaultClause);
            }

            protected override SqlTableSetColumnDefaultClause CreateObject(SerializerContext ctx) {
				// Reads back the single child written by WriteChildren and casts it; a child of
				// another type fails the cast.
				return new SqlTableSetColumnDefaultClause(
                (SqlSetColumnDefaultClause)ctx.Read(),
				0
                );
			}
        }

        [ExcludeFromCodeCoverage]
        public SqlTableSetColumnDefaultClause Copy(SqlDefaultClause defaultClause = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The optional defaultClause and the tracker source are passed on to the child's own
            // Copy, and the result is wrapped in a new node through SqlEmit. TrackCopy then links
            // that node to this one.
            var node = SqlEmit.Instance.CreateTableSetColumnDefaultClause(this.DefaultClause.Copy(defaultClause, trackerTokenSource));
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to the one child, and a fresh node is emitted from
            // the result.
            return SqlEmit.Instance.CreateTableSetColumnDefaultClause(ctx.Apply<SqlSetColumnDefaultClause>(this.DefaultClause));
        }

    }
}
