/*
 * Models a DB2 tablespace TRANSFERRATE option as an immutable AST node with two children: the
 * TRANSFERRATE keyword and a choice between a keyword and an SQL expression. The internal
 * constructors validate both members and then delegate to protected constructors that only assign
 * fields, while the remaining protected constructors build error nodes from a location or raw
 * text. Children are exposed by slot index for generic traversal, and Copy and Replace rebuild the
 * node through Db2Emit. The nested Serializer writes and reads the children in the same order. The
 * Builder edits only the choice and either copies its origin or emits a fresh node.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2Transferrate : Db2TablespaceBodyOption
    {
        /// <summary>
        /// First child, slot 0; it is null only on error nodes, because the validating constructors
        /// reject null.
        /// </summary>
        public readonly Db2Keyword TRANSFERRATE;
        public readonly Choice<Db2Keyword, SqlExpr> MillsecondsOrInherit;

        public const string NodeName = "Transferrate";
        /// <summary>
        /// Created lazily by the Factory property and shared by every caller afterwards.
        /// </summary>
        static NodeFactory factory = null;

        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized data back to this node type.
        /// </summary>
        const long uniqueKey = 639276723740818893L;


        [ExcludeFromCodeCoverage]
        internal Db2Transferrate(Db2Keyword tRANSFERRATE, Choice<Db2Keyword, SqlExpr> millsecondsOrInherit)
            : this(MemberValidation(tRANSFERRATE, millsecondsOrInherit) ? tRANSFERRATE : null, millsecondsOrInherit, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Db2Keyword tRANSFERRATE, Choice<Db2Keyword, SqlExpr> millsecondsOrInherit)
        {
            // TRANSFERRATE is checked first, so when both members are null the exception names
            // TRANSFERRATE; the choice counts as missing when its Value is null.
            var missedArg = tRANSFERRATE != null ? millsecondsOrInherit.Value != null ? null : nameof(MillsecondsOrInherit) : nameof(TRANSFERRATE);
            if (missedArg != null)
                throw new System.ArgumentNullException(missedArg, $"{nameof(Db2Transferrate)} must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected Db2Transferrate(Db2Keyword tRANSFERRATE, Choice<Db2Keyword, SqlExpr> millsecondsOrInherit, int __filler) : base(0)
        {
            this.TRANSFERRATE = tRANSFERRATE;
            this.MillsecondsOrInherit = millsecondsOrInherit;
        }

        [ExcludeFromCodeCoverage]
        internal Db2Transferrate(Db2Keyword tRANSFERRATE, Choice<Db2Keyword, SqlExpr> millsecondsOrInherit, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tRANSFERRATE, millsecondsOrInherit) ? tRANSFERRATE : null, millsecondsOrInherit)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2Transferrate(ref LocationInfo locationInfo, Db2Keyword tRANSFERRATE, Choice<Db2Keyword, SqlExpr> millsecondsOrInherit) : base(ref locationInfo, false)
        {
            this.TRANSFERRATE = tRANSFERRATE;
            this.MillsecondsOrInherit = millsecondsOrInherit;
        }

        [ExcludeFromCodeCoverage]
        protected Db2Transferrate(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal Db2Transferrate(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal Db2Transferrate(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected Db2Transferrate(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Db2Constants.Transferrate;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.TRANSFERRATE);
                case 1: return this.MillsecondsOrInherit.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<Db2Transferrate, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Copies this node, allowing to modify the copy of its children, which will be produced by applying their own copy function.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2Transferrate Copy(Choice<Db2Keyword, SqlExpr> millsecondsOrInherit = new Choice<Db2Keyword, SqlExpr>(), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A default Choice has Kind None, so omitting the argument keeps the current child,
            // while the keyword is always carried over unchanged.
            var copy = Db2Emit.Instance.CreateTransferrate(this.TRANSFERRATE, millsecondsOrInherit.Kind == ChoiceKind.None ? this.MillsecondsOrInherit : millsecondsOrInherit);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Both children are passed through the replacer context, so a replacement found for
            // either one produces a new node.
            return Db2Emit.Instance.CreateTransferrate(ctx.Apply(this.TRANSFERRATE),  ctx.Apply(this.MillsecondsOrInherit));
        }

        #region Builders

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2Transferrate, Db2Transferrate.Builder>
        {
            protected override Db2Transferrate CreateErrorNode(ref LocationInfo location)
            {
                return new Db2Transferrate(ref location);
            }

            protected override Db2Transferrate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2Transferrate(text);
            }

            public override Db2Transferrate.Builder CreateBuilder(Db2Transferrate node)
            {
                return new Db2Transferrate.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2Transferrate>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(Db2Transferrate node, SerializerContext ctx)
            {
                ctx.Write(node.TRANSFERRATE);
                node.MillsecondsOrInherit.Serialize(ctx);
            }
            protected override Db2Transferrate CreateObject(SerializerContext ctx)
            {
                // Reads the keyword and then the choice, mirroring WriteChildren, and uses the
                // non-validating constructor.
                return new Db2Transferrate((Db2Keyword)ctx.Read(), Choice<Db2Keyword, SqlExpr>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2Transferrate>
        {
            Choice<Db2Keyword, SqlExpr> millsecondsOrInherit;
            /// <summary>
            /// Created only on demand; when present, its built result overrides the plain field
            /// during BuildImpl.
            /// </summary>
            ChoiceBuilder<Db2Keyword, SqlExpr> millsecondsOrInheritBuilder;

            public Builder(Db2Transferrate origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // The keyword is not held by the builder: origin edits keep it through Copy,
                    // and new nodes get it from Db2Emit.Transferrate.
                    this.millsecondsOrInherit = origin.MillsecondsOrInherit;
                }
            }
            public override int TypeId
            {
                get
                {
                    return Db2Constants.Transferrate;
                }
            }

            public ChoiceBuilder<Db2Keyword, SqlExpr> MillsecondsOrInheritBuilder
            {
                get
                {
                    return millsecondsOrInheritBuilder ?? (millsecondsOrInheritBuilder = CreateChoiceBuilder(this.millsecondsOrInherit));
                }
            }

            public Choice<Db2Keyword, SqlExpr> MillsecondsOrInherit
            {
                get
                {
                    return this.millsecondsOrInherit;
                }
                set
                {
                    // A null choice value is rejected only when there is no origin; when editing
                    // an origin, it is accepted and handed to Copy later.
                    if (this.Origin == null && value.Value == null)
                    {
                        throw new System.ArgumentNullException("value", $"{nameof(Db2Transferrate.MillsecondsOrInherit)} value can't be null.");
                    }

                    this.millsecondsOrInherit = value;
                    SetModified();
                    // The cached choice builder is dropped so that BuildImpl uses the value just
                    // assigned instead of stale builder state.
                    millsecondsOrInheritBuilder = null;
                }
            }

            protected override Db2Transferrate BuildImpl()
            {
                if (this.Origin != null)
                {
                    Db2Transferrate origin = Origin;
                    // The builder's result, if a builder was created, is written back into the
                    // field so later reads of MillsecondsOrInherit see what was built.
                    var nodeChildLocalVariable = (millsecondsOrInheritBuilder != null ? (millsecondsOrInherit = millsecondsOrInheritBuilder.Build()) : millsecondsOrInherit);
                    return origin.Copy(nodeChildLocalVariable, CopyTrackerToken);
                }

                try
                {
                    Db2Emit kw = Db2Emit.Instance;
                    var nodeChildLocalVariable = (millsecondsOrInheritBuilder != null ? (millsecondsOrInherit = millsecondsOrInheritBuilder.Build()) : millsecondsOrInherit);
                    return kw.Transferrate(nodeChildLocalVariable, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException raised while emitting the new node is converted by
                    // GetMissingMemberException, and that result is thrown instead.
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion
    }
}
