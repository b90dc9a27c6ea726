/*
 * Models a node that pairs a keyword with a member expression. The node can be constructed, read
 * by slot index, copied, rewritten, serialized and edited through a builder. The internal
 * constructors run MemberValidation inside their initializer, so a null child throws before any
 * base constructor runs. Validation then hands off to protected constructors that only assign
 * fields. The serializer rebuilds nodes through the unvalidated filler constructor. Builder holds
 * only the member expression and either copies its Origin or emits a fresh node through OraEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace Miberia.Ora.Sql.Ast
{
    #region Mappings

    public class OraShareClauseRefMember : OraShareClauseRef
    {

        #region Members
        /// <summary>
        /// Keyword child, exposed as slot 0 by GetSlot and written first by the serializer.
        /// </summary>
        public readonly SqlKeyword Member;

        /// <summary>
        /// Member-expression child, exposed as slot 1 and written second by the serializer.
        /// </summary>
        public readonly OraMemberExpression MemberExpr;

        public const string NodeName = "ShareClauseRefMember";

        /// <summary>
        /// The ternary can only yield member, because MemberValidation either returns true or
        /// throws. Passing default as the int picks the filler overload and not the location one.
        /// </summary>
        [UsedImplicitly, ExcludeFromCodeCoverage]
        internal OraShareClauseRefMember(SqlKeyword member, OraMemberExpression memberExpr)
           : this(MemberValidation(member, memberExpr) ? member : default, memberExpr, default)
        {
        }

        /// <summary>
        /// Member is checked before MemberExpr, so when both are null the exception's parameter
        /// name is "Member".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword member, OraMemberExpression memberExpr)
        {
            // Stays null only when both children are present.
            var message =
                   member is null ? nameof(Member)
                 : memberExpr is null ? nameof(MemberExpr)
                 : null;

            if (message != null)
            {
                throw new ArgumentNullException(message, $"{nameof(OraShareClauseRefMember)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns without any null check and passes 0 to the base constructor. The int parameter
        /// is never read; it only separates this overload from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraShareClauseRefMember(SqlKeyword member, OraMemberExpression memberExpr, int __filler)
            : base(0)
        {
            Member = member;
                        MemberExpr = memberExpr;
        }
        #endregion
        #region Construction, Destruction, Initialization, Allocation, Assignment, Disposal
#nullable disable
        /// <summary>
        /// Same validation path as the filler overload, but it carries a source location through to
        /// the base constructor.
        /// </summary>
        [UsedImplicitly, ExcludeFromCodeCoverage]
        internal OraShareClauseRefMember(SqlKeyword member, OraMemberExpression memberExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(member, memberExpr) ? member : default, memberExpr)
        {
        }
#nullable restore

        /// <summary>
        /// Passes default (false) as the base isError flag, so nodes built here are not error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraShareClauseRefMember(ref LocationInfo locationInfo, SqlKeyword member, OraMemberExpression memberExpr)
            : base(ref locationInfo, default)
        {
            Member = member;
            MemberExpr = memberExpr;
        }

        /// <summary>
        /// Leaves Member and MemberExpr null; the caller decides the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraShareClauseRefMember(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds a node from raw text; neither child field is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraShareClauseRefMember(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only form that always marks the node as an error. NodeFactory uses it for error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraShareClauseRefMember(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraShareClauseRefMember(PlainAtom node)
            : base(node)
        {
        }
        #endregion
        #region Compound Impl
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.ShareClauseRefMember;

        /// <summary>
        /// Index 0 returns Member and index 1 returns MemberExpr. Any other index throws
        /// ArgumentException, so callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(Member),
            1 => slot.Fill(MemberExpr),
            _ => throw new ArgumentException("Index out of bounds")
        };

        /// <summary>
        /// Must equal the number of arms GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        #endregion

        #region Factory

        /// <summary>
        /// Backing field for Factory, filled on the first read of that property.
        /// </summary>
        static Factory<OraShareClauseRefMember, Builder> factory;

        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<OraShareClauseRefMember, Builder>
        {
            protected override OraShareClauseRefMember CreateErrorNode(ref LocationInfo location) =>
                new OraShareClauseRefMember(ref location);

            protected override OraShareClauseRefMember CreateErrorNode(Sequence<PlainAtom> text) =>
                new OraShareClauseRefMember(text);

            /// <summary>
            /// Gives an editable builder whose Origin is the node passed in.
            /// </summary>
            public override Builder CreateBuilder(OraShareClauseRefMember node) =>
                new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraShareClauseRefMember, Builder> Factory =>
            factory ?? (factory = new NodeFactory());
        #endregion

        #region Copying
        /// <summary>
        /// A null memberExpr keeps the current MemberExpr, while Member is always reused as is. The
        /// new node is built through OraEmit and then registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraShareClauseRefMember Copy(OraMemberExpression memberExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateShareClauseRefMember(Member, memberExpr ?? MemberExpr);
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            OraEmit.Instance.CreateShareClauseRefMember(
                ctx.Apply(Member),
                ctx.Apply(MemberExpr));

        #endregion

        #region Serialization
        /// <summary>
        /// Exported as an ISerializerDelegate, and Key identifies this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraShareClauseRefMember>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in slot order, which CreateObject reads back in the same order.
            /// </summary>
            protected override void WriteChildren(OraShareClauseRefMember node, SerializerContext ctx)
            {
                ctx.Write(node.Member);
                ctx.Write(node.MemberExpr);
            }

            /// <summary>
            /// Casts each read value and goes through the filler constructor, so no null check runs
            /// while reading.
            /// </summary>
            protected override OraShareClauseRefMember CreateObject(SerializerContext ctx) =>
                new OraShareClauseRefMember
                (
                    (SqlKeyword)ctx.Read(),
                    (OraMemberExpression)ctx.Read(),
                    0
                );
        }

        const long uniqueKey = 639276723780127626L;
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraShareClauseRefMember>
        {
            #region Data
            /// <summary>
            /// Holds either a value or a nested builder, through SetValue and SetBuilder. The
            /// Member keyword is not stored here.
            /// </summary>
            Member<OraMemberExpression> memberExpr;
            #endregion

            #region Construction
            public Builder(OraShareClauseRefMember origin = null)
                : base(origin)
            {
                // Seeds the slot from the origin so that an unchanged builder copies the same
                // expression.
                if (!(origin is null))
                {
                    memberExpr.Value = origin.MemberExpr;
                }
            }
            #endregion

            #region Type
            public override int TypeId => OraConstants.ShareClauseRefMember;
            #endregion

            #region Accessors
            public OraMemberExpression MemberExpr
            {
                get => memberExpr.Value;
                // Null is rejected before SetValue runs, and passing this lets the slot notify the
                // owning builder.
                set => memberExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(MemberExpr)} value can't be null."), this);
            }

            public TBuilder GetMemberExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraMemberExpression
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref memberExpr);

            public void SetMemberExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraMemberExpression =>
                memberExpr.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a ref to the field, so the proxy reads and writes this
            /// builder's own slot.
            /// </summary>
            public MemberProxy<OraMemberExpression> GetMemberExprSlot() =>
                CreateMemberProxy<Builder, OraMemberExpression>(this, static builder => ref builder.memberExpr);

            #endregion

            #region Build
            protected override OraShareClauseRefMember BuildImpl()
            {
                // With an Origin, builds a copy that carries the edited member expression and the
                // copy-tracker token.
                if (!(Origin is null))
                {
                    return Origin.Copy(memberExpr.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // Otherwise a fresh node is emitted with the collected comments. A missing
                    // child surfaces as ArgumentNullException and is rethrown as a missing-member
                    // exception.
                    return OraEmit.Instance.ShareClauseRefMember(memberExpr.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
    }

    #endregion
}
