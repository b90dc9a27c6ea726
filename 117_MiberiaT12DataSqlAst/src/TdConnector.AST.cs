/*
 * Defines an immutable syntax-tree node for a table reference made of a foreign table (subquery or
 * name), an At punctuator, a Name and an optional AS clause. The internal constructors check the
 * three required members and then pass them to a protected constructor that only stores them. The
 * other protected constructors build error nodes that carry only location or text. GetSlot, the
 * Serializer and Replace all handle the children in one fixed order: ForeignTableName, At, Name,
 * AsClause. Copy, Replace and the Builder all create new nodes through TdEmit.Instance.
 */
#nullable disable
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
    /// <summary>
    /// ForeignTableName, At and Name are required children; AsClause is an Option and may be empty.
    /// </summary>
    public class TdConnector : SqlTableReference, IT12DataAst {
        public readonly TdForeignTableSubqueryOrName ForeignTableName;
        public readonly SqlPunctuator At;
        public readonly SqlExprName Name;
        public readonly Option<SqlAsClause> AsClause;

        public const string NodeName = "Connector";
        /// <summary>
        /// Every constructor reads this field so that its initializer, which reads
        /// TdLanguageServices.InitToken, has run before the node is built.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;
        /// <summary>
        /// Left null until the Factory property first creates it with ??=.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this key to identify this node type when serializing.
        /// </summary>
        private const long uniqueKey = 639276723623985323L;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so the check happens before
        /// delegating; the conditional always yields foreignTableName because validation either
        /// returns true or throws. The trailing 0 selects the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdConnector(TdForeignTableSubqueryOrName foreignTableName, SqlPunctuator at, SqlExprName name, Option<SqlAsClause> asClause)
            : this(MemberValidation(foreignTableName, at, name) ? foreignTableName : null, at, name, asClause, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdForeignTableSubqueryOrName foreignTableName, SqlPunctuator at, SqlExprName name) {
            // Only the first null member, in declaration order, is named: if both at and name are
            // null, the exception names "At". AsClause is an Option and is not checked.
            string missing = foreignTableName is null ? "ForeignTableName" : at is null ? "At" : name is null ? "Name" : null;
            if (missing != null) {
                throw new ArgumentNullException(missing, "TdConnector must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdConnector(TdForeignTableSubqueryOrName foreignTableName, SqlPunctuator at, SqlExprName name, Option<SqlAsClause> asClause, int __filler) : base(0) {
            _ = InitToken;
            ForeignTableName = foreignTableName;
            At = at;
            Name = name;
            AsClause = asClause;
        }

        /// <summary>
        /// Same as the first internal constructor, but also carries source location; the protected
        /// target takes the ref parameter first so the two signatures differ.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdConnector(TdForeignTableSubqueryOrName foreignTableName, SqlPunctuator at, SqlExprName name, Option<SqlAsClause> asClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(foreignTableName, at, name) ? foreignTableName : null, at, name, asClause) {
        }

        /// <summary>
        /// Passes false as the error flag, so the base treats this as a normal node holding the
        /// given members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdConnector(ref LocationInfo locationInfo, TdForeignTableSubqueryOrName foreignTableName, SqlPunctuator at, SqlExprName name, Option<SqlAsClause> asClause)
            : base(ref locationInfo, false) {
            _ = InitToken;
            ForeignTableName = foreignTableName;
            At = at;
            Name = name;
            AsClause = asClause;
        }

        /// <summary>
        /// Leaves every member at its default (null), so this constructor is only for error nodes
        /// marked by isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdConnector(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdConnector(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from a location alone: the base is told true for error and no members
        /// are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdConnector(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdConnector(PlainAtom node) : base(node) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.Connector;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill((ICompound)ForeignTableName);
                case 1:
                    return slot.Fill((Atom)At);
                case 2:
                    return slot.Fill((ICompound)Name);
                case 3:
                    return AsClause.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<TdConnector, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// A null argument keeps the current value, and At is always carried over because it has no
        /// parameter. For asClause, leaving it at default keeps AsClause, while passing an empty
        /// Option removes it. TrackCopy then links the copy to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdConnector Copy(TdForeignTableSubqueryOrName foreignTableName = null, SqlExprName name = null, Option<SqlAsClause>? asClause = default, ICopyTrackerTokenSource trackerTokenSource = null) {
            TdConnector copy = TdEmit.Instance.CreateConnector(foreignTableName ?? ForeignTableName, At, name ?? Name, asClause ?? AsClause);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return TdEmit.Instance.CreateConnector(ctx.Apply<TdForeignTableSubqueryOrName>(ForeignTableName), ctx.Apply<SqlPunctuator>(At), ctx.Apply<SqlExprName>(Name), ctx.Apply<SqlAsClause>(AsClause));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdConnector, Builder> {
            protected override TdConnector CreateErrorNode(ref LocationInfo location) {
                return new TdConnector(ref location);
            }

            protected override TdConnector CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdConnector(text);
            }

            public override Builder CreateBuilder(TdConnector node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdConnector> {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the reads in CreateObject: the three required children
            /// first, then the Option.
            /// </summary>
            protected override void WriteChildren(TdConnector node, SerializerContext ctx) {
                ctx.Write<TdForeignTableSubqueryOrName>(node.ForeignTableName);
                ctx.Write<SqlPunctuator>(node.At);
                ctx.Write<SqlExprName>(node.Name);
                node.AsClause.Serialize(ctx);
            }

            protected override TdConnector CreateObject(SerializerContext ctx) {
                // Uses the unchecked __filler constructor, so deserialized members are not
                // null-checked.
                return new TdConnector((TdForeignTableSubqueryOrName)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExprName)ctx.Read(), Option<SqlAsClause>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdConnector> {
            private BaseBuilder.Member<TdForeignTableSubqueryOrName> foreignTableName;
            private BaseBuilder.Member<SqlExprName> name;
            private BaseBuilder.Member<SqlAsClause> asClause;

            public Builder(TdConnector origin = null) : base(origin) {
                // AsClause is copied only when present; otherwise its member stays empty.
                if (origin is not null) {
                    foreignTableName.Value = origin.ForeignTableName;
                    name.Value = origin.Name;
                    if (origin.AsClause.HasValue) {
                        asClause.Value = origin.AsClause.Value;
                    }
                }
            }

            public override int TypeId => TdConstants.Connector;

            public TdForeignTableSubqueryOrName ForeignTableName {
                get => foreignTableName.Value;
                // Rejects null, as does Name; the AsClause setter accepts null.
                set => foreignTableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ForeignTableName value can't be null."), this);
            }

            /// <summary>
            /// Gets a nested builder for this member through the base helper, created by the given
            /// factory for the chosen subtype.
            /// </summary>
            public TBuilder GetForeignTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdForeignTableSubqueryOrName
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdForeignTableSubqueryOrName, TNode, TBuilder>(factory, ref foreignTableName);
            }

            public TdForeignTableSubqueryOrName.Builder GetForeignTableNameBuilder() {
                return GetForeignTableNameBuilder<TdForeignTableSubqueryOrName, TdForeignTableSubqueryOrName.Builder>(TdForeignTableSubqueryOrName.Factory);
            }

            public void SetForeignTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdForeignTableSubqueryOrName {
                foreignTableName.SetBuilder((IAstBuilder<TdForeignTableSubqueryOrName>)builder, this);
            }

            public MemberProxy<TdForeignTableSubqueryOrName> GetForeignTableNameSlot() {
                // The ref lambda lets the proxy read and write the builder's own member field in
                // place, not a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, TdForeignTableSubqueryOrName>(this, b => ref b.foreignTableName);
            }

            public SqlExprName Name {
                get => name.Value;
                set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExprName
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExprName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExprName {
                name.SetBuilder((IAstBuilder<SqlExprName>)builder, this);
            }

            public MemberProxy<SqlExprName> GetNameSlot() {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExprName>(this, b => ref b.name);
            }

            public SqlAsClause AsClause {
                get => asClause.Value;
                set => asClause.SetValue(value, this);
            }

            public TBuilder GetAsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlAsClause, TNode, TBuilder>(factory, ref asClause);
            }

            public void SetAsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsClause {
                asClause.SetBuilder((IAstBuilder<SqlAsClause>)builder, this);
            }

            public MemberProxy<SqlAsClause> GetAsClauseSlot() {
                return BaseBuilder.CreateMemberProxy<Builder, SqlAsClause>(this, b => ref b.asClause);
            }

            /// <summary>
            /// When there is an Origin, the result comes from Origin.Copy, which keeps At and
            /// records copy tracking. For AsClause, a nested builder's Build result wins over the
            /// stored Value.
            /// </summary>
            protected override TdConnector BuildImpl() {
                if (Origin is not null) {
                    return Origin.Copy(foreignTableName.GetValue(), name.GetValue(), Option.New<SqlAsClause>(((IBuilder<SqlAsClause>)asClause.Builder)?.Build() ?? asClause.Value), CopyTrackerToken);
                }
                try {
                    // Without an Origin, the emitter builds the node from the members and
                    // Comments. Any ArgumentNullException is rethrown through
                    // GetMissingMemberException, which reports the missing member.
                    return TdEmit.Instance.Connector(foreignTableName.GetValue(), name.GetValue(), ((IBuilder<SqlAsClause>)asClause.Builder)?.Build() ?? asClause.Value, Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
