/*
 * Represents a member access in the SQL syntax tree: an owner expression, a dot operator token and
 * a simple-name member, from which dotted names are built. Names, NameSkipLast, GetName and
 * GetOwnerName build their text by asking the owner for its own name parts or name, then adding
 * the member. GetSlot, Copy, Replace and the nested Serializer all handle the three children in
 * the same Owner, Dot, Member order. Nodes come from the validating internal constructors, from
 * the lazily created NodeFactory, or from the Builder. The Builder's BuildImpl copies an origin
 * node when it has one and otherwise asks SqlEmit for a new node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// The node is both an expression name and its own named element, so GetName() hands back this
    /// node and naming calls resolve through the GetName(format) overload below.
    /// </summary>
    public class SqlMemberAccessExpr : SqlExprName, ISqlNamedElement
    {
        /// <summary>
        /// Names expands this only when it implements ISqlName; GetOwnerName also accepts a
        /// named-element owner and falls back to "&lt;expr&gt;" otherwise.
        /// </summary>
        public readonly SqlExpr Owner;
        /// <summary>
        /// GetName uses its exact Text as the separator unless OverrideSeparator is set; Copy and
        /// the Builder have no way to replace it.
        /// </summary>
        public readonly SqlOperator Dot;
        public readonly SqlSimpleName Member;
        public const string NodeName = "MemberAccessExpr";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723485756272L;

        /// <summary>
        /// Yields the owner's name parts first, then the member's full name; for an owner yielding
        /// "a", "b" and a member c the sequence is "a", "b", "c". An owner that is not an ISqlName
        /// contributes nothing, so only the member appears.
        /// </summary>
        public override IEnumerable<string> Names
        {
            get
            {
                var ownerName = Owner as ISqlName;
                if (ownerName != null)
                {
                    foreach (string name in ownerName.Names)
                    {
                        yield return name;
                    }
                }
                yield return Member.GetName(NameFormat.Fullname);
            }
        }

        /// <summary>
        /// Joins every name part except the last with ".", appending each part only after the next
        /// one has been read. For parts a, b, c it builds "a.b"; for zero or one part it returns
        /// the empty string. The separator starts empty so no leading dot is written.
        /// </summary>
        public string NameSkipLast()
        {
            IEnumerator<string> names = Names.GetEnumerator();
            bool first = true;
            var result = new StringBuilder();
            string previous = string.Empty;
            string separator = string.Empty;
            while (names.MoveNext())
            {
                if (!first)
                {
                    result.Append(separator);
                    result.Append(previous);
                    separator = ".";
                }
                previous = names.Current;
                first = false;
            }
            return result.ToString();
        }

        /// <summary>
        /// Without the Simple flag only the owner's name is returned, and Qualified is widened with
        /// Simple so the owner gives its full qualified name. With Simple set, the result is the
        /// member's full name. When Qualified is also set and both parts are non-empty, the owner
        /// name and separator are put in front; owner t, member col and Dot text "." give "t.col".
        /// </summary>
        public override string GetName(NameFormat format)
        {
            if ((format & NameFormat.Simple) == 0)
            {
                return GetOwnerName((format & NameFormat.Qualified) != 0 ? format | NameFormat.Simple : format);
            }
            string separator = (format & NameFormat.OverrideSeparator) != 0 ? "." : Dot.Text;
            string memberName = Member.GetName(NameFormat.Fullname);
            if ((format & NameFormat.Qualified) != 0)
            {
                string ownerName = GetOwnerName(format | NameFormat.Simple);
                // An owner with no usable name still yields "<expr>", which is non-empty, so that
                // placeholder gets prefixed as well.
                if (ownerName.Length > 0 && memberName.Length > 0)
                {
                    return ownerName + separator + memberName;
                }
            }
            return memberName;
        }

        /// <summary>
        /// Prefers the name object exposed by a named-element owner, then the owner itself cast to
        /// ISqlName, and returns "&lt;expr&gt;" when neither gives a non-null name.
        /// </summary>
        public string GetOwnerName(NameFormat format)
        {
            var namedOwner = Owner as ISqlNamedElement;
            string name;
            if (namedOwner == null || namedOwner.GetName() == null)
            {
                name = (Owner as ISqlName)?.GetName(format);
                if (name == null)
                {
                    return "<expr>";
                }
            }
            else
            {
                name = namedOwner.GetName().GetName(format);
            }
            return name;
        }

        /// <summary>
        /// Returning this lets a parent member access treat this node as a named-element owner and
        /// reach its GetName(format).
        /// </summary>
        public ISqlName GetName()
        {
            return this;
        }

        /// <summary>
        /// MemberValidation runs inside the chained-constructor arguments, so a null child throws
        /// ArgumentNullException before the base constructor runs. The ternary always yields owner,
        /// because the check either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMemberAccessExpr(SqlExpr owner, SqlOperator dot, SqlSimpleName member)
            : this(MemberValidation(owner, dot, member) ? owner : null, dot, member, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr owner, SqlOperator dot, SqlSimpleName member)
        {
            // Only the first null child is reported, checked in Owner, Dot, Member order.
            string missing = owner == null ? "Owner" : dot == null ? "Dot" : member == null ? "Member" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SqlMemberAccessExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused __filler argument only tells this non-validating overload apart from the
        /// internal one; the Serializer uses it to rebuild nodes from children it has already read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMemberAccessExpr(SqlExpr owner, SqlOperator dot, SqlSimpleName member, int __filler)
            : base(0)
        {
            Owner = owner;
            Dot = dot;
            Member = member;
        }

        /// <summary>
        /// Same validation as the first constructor, but also passes the source location through
        /// the ref LocationInfo.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMemberAccessExpr(SqlExpr owner, SqlOperator dot, SqlSimpleName member, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(owner, dot, member) ? owner : null, dot, member)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlMemberAccessExpr(ref LocationInfo locationInfo, SqlExpr owner, SqlOperator dot, SqlSimpleName member)
            : base(ref locationInfo, false)
        {
            Owner = owner;
            Dot = dot;
            Member = member;
        }

        /// <summary>
        /// This constructor and the ones after it leave Owner, Dot and Member null. NodeFactory
        /// builds its error nodes through the ref-location overload, which passes isError true, and
        /// through the text overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMemberAccessExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlMemberAccessExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlMemberAccessExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlMemberAccessExpr(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.MemberAccessExpr;

        /// <summary>
        /// Indexes 0, 1 and 2 map to Owner, Dot and Member; any other index throws, so SlotCount
        /// must stay 3 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Owner);
                case 1:
                    return slot.Fill(Dot);
                case 2:
                    return slot.Fill(Member);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The NodeFactory is created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlMemberAccessExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument means keep the current child, so a child can't be cleared this way, and
        /// Dot is always carried over. The new node is passed to TrackCopy with the optional token
        /// source before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlMemberAccessExpr Copy(SqlExpr owner = null, SqlSimpleName member = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlMemberAccessExpr copy = SqlEmit.Instance.CreateMemberAccessExpr(owner ?? Owner, Dot, member ?? Member);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node through SqlEmit from each child after ctx.Apply has run on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateMemberAccessExpr(ctx.Apply<SqlExpr>(Owner), ctx.Apply<SqlOperator>(Dot), ctx.Apply<SqlSimpleName>(Member));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlMemberAccessExpr, Builder>
        {
            protected override SqlMemberAccessExpr CreateErrorNode(ref LocationInfo location)
            {
                return new SqlMemberAccessExpr(ref location);
            }

            protected override SqlMemberAccessExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlMemberAccessExpr(text);
            }

            public override Builder CreateBuilder(SqlMemberAccessExpr node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlMemberAccessExpr>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written in the same order CreateObject reads them back; changing only
            /// one side breaks the round trip.
            /// </summary>
            protected override void WriteChildren(SqlMemberAccessExpr node, SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.Owner);
                ctx.Write<SqlOperator>(node.Dot);
                ctx.Write<SqlSimpleName>(node.Member);
            }

            protected override SqlMemberAccessExpr CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls consume Owner, Dot
                // and Member in write order; the __filler overload skips the null check.
                return new SqlMemberAccessExpr((SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), (SqlSimpleName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable form that exposes only Owner and Member; there is no Dot member, so copies keep
        /// the origin's Dot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlMemberAccessExpr>
        {
            private BaseBuilder.Member<SqlExpr> owner;
            private BaseBuilder.Member<SqlSimpleName> member;

            public Builder(SqlMemberAccessExpr origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    owner.Value = origin.Owner;
                    member.Value = origin.Member;
                }
            }

            public override int TypeId => SqlConstants.MemberAccessExpr;

            public SqlExpr Owner
            {
                get => owner.Value;
                // Null is rejected here; an ArgumentNullException raised while building a fresh
                // node is converted in BuildImpl.
                set => owner.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Owner value can't be null."), this);
            }

            public TBuilder GetOwnerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref owner);
            }

            public void SetOwnerBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                owner.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetOwnerSlot()
            {
                // Hands out the owner field by reference, wrapped in a MemberProxy.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.owner);
            }

            public SqlSimpleName Member
            {
                get => member.Value;
                set => member.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Member value can't be null."), this);
            }

            public TBuilder GetMemberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSimpleName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSimpleName, TNode, TBuilder>(factory, ref member);
            }

            public void SetMemberBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSimpleName
            {
                member.SetBuilder((IAstBuilder<SqlSimpleName>)builder, this);
            }

            public MemberProxy<SqlSimpleName> GetMemberSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlSimpleName>(this, builder => ref builder.member);
            }

            /// <summary>
            /// With an origin, the children are applied through Copy, which keeps the origin's Dot.
            /// Otherwise SqlEmit creates the node with the builder's Comments, and an
            /// ArgumentNullException is rethrown as the exception GetMissingMemberException
            /// returns.
            /// </summary>
            protected override SqlMemberAccessExpr BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(owner.GetValue(), member.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.MemberAccessExpr(owner.GetValue(), member.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
