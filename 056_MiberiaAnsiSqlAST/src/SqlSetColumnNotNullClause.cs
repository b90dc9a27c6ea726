/*
 * An immutable syntax node, a kind of SqlAlterColumnAction, that holds three SqlKeyword children.
 * The public-facing constructors check that none of the three is null and then pass them to
 * protected constructors that set the fields. Other constructors build error nodes from a location
 * or from raw text. GetSlot and SlotCount expose the children in the order Set, Not, Null, and the
 * nested Serializer writes and reads them in that same order. Copy and Replace build new nodes
 * through SqlEmit.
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
    public partial class SqlSetColumnNotNullClause : SqlAlterColumnAction {

        public readonly SqlKeyword Set;
        public readonly SqlKeyword Not;
        public readonly SqlKeyword Null;
        public const string NodeName = "SetColumnNotNullClause";

        [ExcludeFromCodeCoverage]
        internal SqlSetColumnNotNullClause(SqlKeyword set, SqlKeyword not, SqlKeyword @null) : this(MemberValidation(set, not, @null) ? set : default(SqlKeyword),not,@null,0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword set, SqlKeyword not, SqlKeyword @null)
        {
            // The members are checked in the order Set, Not, Null, and only the first null one is
            // reported; for example, a non-null set with a null not reports "Not".
            string missingMember = 
                (set == null) ? "Set" :
                (not == null) ? "Not" :
                (@null == null) ? "Null" :
                null;
            if(missingMember != null) {
                throw new ArgumentNullException(missingMember, "SqlSetColumnNotNullClause must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetColumnNotNullClause(SqlKeyword set, SqlKeyword not, SqlKeyword @null, int __filler) : base(0) {
            this.Set = set;
            this.Not = not;
            this.Null = @null;
        }
        [ExcludeFromCodeCoverage]
        internal SqlSetColumnNotNullClause(SqlKeyword set, SqlKeyword not, SqlKeyword @null, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(set, not, @null) ? set : default(SqlKeyword), not, @null) {}

        [ExcludeFromCodeCoverage]
        protected SqlSetColumnNotNullClause(ref LocationInfo locationInfo, SqlKeyword set, SqlKeyword not, SqlKeyword @null) : base(ref locationInfo, false) {
            Set = set;
            Not = not;
            Null = @null;
        }
        [ExcludeFromCodeCoverage]
        protected SqlSetColumnNotNullClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected internal SqlSetColumnNotNullClause(Sequence<PlainAtom> text) : base(text) {
            Debug.Assert(!Empty);
        }


        [ExcludeFromCodeCoverage]
        protected internal SqlSetColumnNotNullClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected SqlSetColumnNotNullClause(PlainAtom node) : base(node) {
            Debug.Assert(!Empty);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get => SqlConstants.SetColumnNotNullClause; }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(Set);
				case 1: return slot.Fill(Not);
				case 2: return slot.Fill(Null);
			}
			throw new ArgumentException("Index out of bounds");
		}

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Created lazily on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlSetColumnNotNullClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlSetColumnNotNullClause, Builder> {
            protected override SqlSetColumnNotNullClause CreateErrorNode(ref LocationInfo location) {
                return new SqlSetColumnNotNullClause(ref location);
            }

            protected override SqlSetColumnNotNullClause CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlSetColumnNotNullClause(text);
            }

            public override Builder CreateBuilder(SqlSetColumnNotNullClause node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Key reported by the Serializer to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723485100402L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSetColumnNotNullClause> {
            public override long Key { get => uniqueKey; }
            
            protected override void WriteChildren(SqlSetColumnNotNullClause node, SerializerContext ctx) {
                // The write order here must match the read order in CreateObject, because children
                // are read back by position.
                ctx.Write(node.Set);
                ctx.Write(node.Not);
                ctx.Write(node.Null);
            }

            protected override SqlSetColumnNotNullClause CreateObject(SerializerContext ctx) {
				return new SqlSetColumnNotNullClause(
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                0
                );
			}
        }

        [ExcludeFromCodeCoverage]
        public SqlSetColumnNotNullClause Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes the current keyword references to SqlEmit, then TrackCopy links the new node
            // to this one using the optional token source.
            var node = SqlEmit.Instance.CreateSetColumnNotNullClause(this.Set, this.Not, this.Null);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context in slot order before a new node is
            // emitted.
            return SqlEmit.Instance.CreateSetColumnNotNullClause(ctx.Apply<SqlKeyword>(this.Set), ctx.Apply<SqlKeyword>(this.Not), ctx.Apply<SqlKeyword>(this.Null));
        }

    }
}
