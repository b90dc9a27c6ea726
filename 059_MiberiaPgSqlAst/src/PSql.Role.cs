/*
 * Defines two immutable syntax-tree nodes for PostgreSQL role options: one holds a keyword
 * followed by a name list, the other holds two keywords followed by a literal expression. Each
 * node checks that its children are non-null in its validating constructors and exposes them as
 * numbered slots for generic traversal. Copy and Replace rebuild a node through PgEmit. A nested
 * serializer writes the children in slot order and reads them back in that same order. A nested
 * builder edits only the last child, so the keywords come from the origin node or, without one,
 * are not supplied by the builder at all.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast
{
    public class PgUserNameRoleOption : PgCompound, IPgRoleOption // = SqlKeyword + " " + SqlNameList
    {
        // Children:
        public readonly SqlKeyword User;
        public readonly SqlNameList NameList;

        public const string NodeName = "UserNameRoleOption";

        private static NodeFactory factory;

        #region AST Node constructors

        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized records to this node type.
        /// </summary>
        private const long uniqueKey = 639276723732197933L;

        /// <summary>
        /// The ternary only lets validation run inside the constructor initializer.
        /// MemberValidation either throws or returns true, so user is always what gets passed on.
        /// The trailing 0 selects the unvalidated protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgUserNameRoleOption(SqlKeyword user, SqlNameList nameList)
            : this(MemberValidation(user, nameList) ? user : default(SqlKeyword), nameList, 0)
        { }

        /// <summary>
        /// Checks children in declaration order and throws ArgumentNullException naming the first
        /// null one. It never returns false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword user, SqlNameList nameList)
        {
            if (null == user)
                throw new ArgumentNullException("User", "PgUserNameRoleOption must not contain null members.");
            if (null == nameList)
                throw new ArgumentNullException("NameList", "PgUserNameRoleOption must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores children without any null check. The int parameter only gives this overload a
        /// distinct signature. The serializer uses it to rebuild nodes from children that were
        /// written out of an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUserNameRoleOption(SqlKeyword user, SqlNameList nameList, int __filler)
            : base(0)
        {
            this.User = user;
            this.NameList = nameList;
        }

        /// <summary>
        /// Same validation as the plain constructor, but it routes to the overload that also
        /// records source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgUserNameRoleOption(SqlKeyword user, SqlNameList nameList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(user, nameList) ? user : default(SqlKeyword), nameList)
        { }

        /// <summary>
        /// Passes false to the base constructor, marking a normal, non-error node that carries
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUserNameRoleOption(ref LocationInfo locationInfo, SqlKeyword user, SqlNameList nameList)
            : base(ref locationInfo, false)
        {
            this.User = user;
            this.NameList = nameList;
        }

        /// <summary>
        /// The children stay null here, so these overloads are only fit for nodes whose error flag
        /// is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUserNameRoleOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Builds an error node from raw text. User and NameList remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgUserNameRoleOption(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Passes true to the base constructor, so the node is flagged as an error and has no
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgUserNameRoleOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        [ExcludeFromCodeCoverage]
        protected PgUserNameRoleOption(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return (PgConstants.UserNameRoleOption); }
        }

        /// <summary>
        /// Index 0 maps to User and index 1 to NameList, matching declaration and serialization
        /// order. Any other index throws, so callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0 /* User */: return slot.Fill(this.User);
                case 1 /* NameList */: return slot.Fill(this.NameList);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return (2); }
        }

        /// <summary>
        /// The factory is created on first access and then reused for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgUserNameRoleOption, Builder> Factory
        {
            get { return (factory ?? (factory = new NodeFactory())); }
        }

        /// <summary>
        /// Only NameList can be replaced. A null argument keeps the current list, and User is
        /// always carried over. TrackCopy records the new node as a copy of this one, using the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgUserNameRoleOption Copy(SqlNameList nameList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copyResult = PgEmit.Instance.CreateUserNameRoleOption(User, nameList ?? NameList);
            TrackCopy(copyResult, trackerTokenSource);
            return copyResult;
        }

        /// <summary>
        /// Unlike Copy, the replacer context is applied to every child, the keyword included.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateUserNameRoleOption(ctx.Apply(this.User), ctx.Apply(this.NameList));
        }

        /// <summary>
        /// Supplies error nodes for both failure forms, location or raw text, and creates builders
        /// seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgUserNameRoleOption, Builder>
        {
            protected override PgUserNameRoleOption CreateErrorNode(ref LocationInfo location)
            {
                return new PgUserNameRoleOption(ref location);
            }

            protected override PgUserNameRoleOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgUserNameRoleOption(text);
            }

            public override Builder CreateBuilder(PgUserNameRoleOption node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it is found by composition rather
        /// than registered by hand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgUserNameRoleOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Write order must match the read order in CreateObject. Swapping the two writes would
            /// cast a name list to SqlKeyword on read.
            /// </summary>
            protected override void WriteChildren(PgUserNameRoleOption node, SerializerContext ctx)
            {
                ctx.Write(node.User);
                ctx.Write(node.NameList);
            }

            /// <summary>
            /// Reads children in the same order they were written and uses the filler overload, so
            /// no null validation runs on deserialized children.
            /// </summary>
            protected override PgUserNameRoleOption CreateObject(SerializerContext ctx)
            {
                return new PgUserNameRoleOption
                (
                (SqlKeyword) ctx.Read(),
                (SqlNameList) ctx.Read(),
                0
                );
            }
        }
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgUserNameRoleOption>
        {
            /// <summary>
            /// Holds either a plain SqlNameList value or a nested builder for one. The keyword has
            /// no such member because the builder never edits it.
            /// </summary>
            private BaseBuilder.Member<SqlNameList> nameList;

            /// <summary>
            /// With an origin, the name list starts as the origin's list. Without one it stays
            /// unset until assigned.
            /// </summary>
            public Builder(PgUserNameRoleOption origin = null)
                : base(origin)
            {
                if (origin != null)
                    nameList.Value = origin.NameList;
            }

            public override int TypeId
            {
                get { return (PgConstants.UserNameRoleOption); }
            }

            public SqlNameList NameList
            {
                get { return nameList.Value; }
                // Null is rejected here, so an unset state can come only from never assigning the
                // value.
                set { nameList.SetValue(value ?? throw new ArgumentNullException("value", "NameList value can't be null."), this); }
            }

            /// <summary>
            /// Returns a typed nested builder for the name list, created through the given factory
            /// and stored in the nameList member.
            /// </summary>
            public TBuilder GetNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNameList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref nameList);
            }

            /// <summary>
            /// Shortcut that uses the standard SqlNameList factory and builder types.
            /// </summary>
            public SqlNameList.Builder GetNameListBuilder()
            {
                return GetNameListBuilder<SqlNameList, SqlNameList.Builder>(SqlNameList.Factory);
            }

            /// <summary>
            /// Attaches an external builder whose result will be used at build time.
            /// </summary>
            public void SetNameListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlNameList
            {
                nameList.SetBuilder((IAstBuilder<SqlNameList>)builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write the builder's own nameList
            /// member in place.
            /// </summary>
            public MemberProxy<SqlNameList> GetNameListSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlNameList>(this, builder => ref builder.nameList);
            }

            /// <summary>
            /// A nested builder, when present, takes priority over a plain value. With an origin,
            /// Copy keeps the origin's keyword, and a null result falls back to the origin's list.
            /// </summary>
            protected override PgUserNameRoleOption BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(((IBuilder<SqlNameList>)nameList.Builder)?.Build() ?? nameList.Value, CopyTrackerToken);

                // Without an origin, only the list and comments reach PgEmit. An
                // ArgumentNullException from that call is rethrown as the builder's missing-member
                // exception.
                try
                {
                    return PgEmit.Instance.UserNameRoleOption(((IBuilder<SqlNameList>)nameList.Builder)?.Build() ?? nameList.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }

    public class PgValidUntilRoleOption : PgCompound, IPgRoleOption // = PgKeyword + " " + SqlKeyword + " " + SqlLiteralExpr
    {
        // Children:
        public readonly PgKeyword Valid;
        public readonly SqlKeyword Until;
        public readonly SqlLiteralExpr LiteralExpr;

        public const string NodeName = "ValidUntilRoleOption";

        private static NodeFactory factory;

        #region AST Node constructors

        /// <summary>
        /// Serializer Key for this node type. It differs from the key of PgUserNameRoleOption, so
        /// each record maps back to its own type.
        /// </summary>
        private const long uniqueKey = 639276723732199802L;

        /// <summary>
        /// Validates all three children before chaining. Validation throws or returns true, so
        /// valid is always passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgValidUntilRoleOption(PgKeyword valid, SqlKeyword until, SqlLiteralExpr literalExpr)
            : this(MemberValidation(valid, until, literalExpr) ? valid : default(PgKeyword), until, literalExpr, 0)
        { }

        /// <summary>
        /// Checks Valid, then Until, then LiteralExpr, and reports only the first null child it
        /// finds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword valid, SqlKeyword until, SqlLiteralExpr literalExpr)
        {
            if (null == valid)
                throw new ArgumentNullException("Valid", "PgValidUntilRoleOption must not contain null members.");
            if (null == until)
                throw new ArgumentNullException("Until", "PgValidUntilRoleOption must not contain null members.");
            if (null == literalExpr)
                throw new ArgumentNullException("LiteralExpr", "PgValidUntilRoleOption must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores the three children without checks. It is used by the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgValidUntilRoleOption(PgKeyword valid, SqlKeyword until, SqlLiteralExpr literalExpr, int __filler)
            : base(0)
        {
            this.Valid = valid;
            this.Until = until;
            this.LiteralExpr = literalExpr;
        }

        [ExcludeFromCodeCoverage]
        internal PgValidUntilRoleOption(PgKeyword valid, SqlKeyword until, SqlLiteralExpr literalExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(valid, until, literalExpr) ? valid : default(PgKeyword), until, literalExpr)
        { }

        /// <summary>
        /// Records location and marks the node as non-error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgValidUntilRoleOption(ref LocationInfo locationInfo, PgKeyword valid, SqlKeyword until, SqlLiteralExpr literalExpr)
            : base(ref locationInfo, false)
        {
            this.Valid = valid;
            this.Until = until;
            this.LiteralExpr = literalExpr;
        }

        /// <summary>
        /// Leaves all three children null, so it is meant only for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgValidUntilRoleOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal PgValidUntilRoleOption(Sequence<PlainAtom> text)
            : base(text)
        { }
        [ExcludeFromCodeCoverage]
        protected internal PgValidUntilRoleOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        [ExcludeFromCodeCoverage]
        protected PgValidUntilRoleOption(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return (PgConstants.ValidUntilRoleOption); }
        }

        /// <summary>
        /// Slots follow the written keyword order: 0 Valid, 1 Until, 2 LiteralExpr. Index 3 or
        /// above, or a negative index, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0 /* Valid */: return slot.Fill(this.Valid);
                case 1 /* Until */: return slot.Fill(this.Until);
                case 2 /* LiteralExpr */: return slot.Fill(this.LiteralExpr);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return (3); }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PgValidUntilRoleOption, Builder> Factory
        {
            get { return (factory ?? (factory = new NodeFactory())); }
        }

        /// <summary>
        /// Only the literal can change. Both keywords are copied as they are, and a null argument
        /// keeps the current literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgValidUntilRoleOption Copy(SqlLiteralExpr literalExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copyResult = PgEmit.Instance.CreateValidUntilRoleOption(Valid, Until, literalExpr ?? LiteralExpr);
            TrackCopy(copyResult, trackerTokenSource);
            return copyResult;
        }

        /// <summary>
        /// Rewrites all three children through the replacer, the keywords included.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateValidUntilRoleOption(ctx.Apply(this.Valid), ctx.Apply(this.Until), ctx.Apply(this.LiteralExpr));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgValidUntilRoleOption, Builder>
        {
            protected override PgValidUntilRoleOption CreateErrorNode(ref LocationInfo location)
            {
                return new PgValidUntilRoleOption(ref location);
            }

            protected override PgValidUntilRoleOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgValidUntilRoleOption(text);
            }

            public override Builder CreateBuilder(PgValidUntilRoleOption node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgValidUntilRoleOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes Valid, Until and LiteralExpr. CreateObject must read them back in exactly
            /// this sequence.
            /// </summary>
            protected override void WriteChildren(PgValidUntilRoleOption node, SerializerContext ctx)
            {
                ctx.Write(node.Valid);
                ctx.Write(node.Until);
                ctx.Write(node.LiteralExpr);
            }

            /// <summary>
            /// Casts each read to the type of the corresponding write. Changing the order in only
            /// one method breaks deserialization.
            /// </summary>
            protected override PgValidUntilRoleOption CreateObject(SerializerContext ctx)
            {
                return new PgValidUntilRoleOption
                (
                (PgKeyword) ctx.Read(),
                (SqlKeyword) ctx.Read(),
                (SqlLiteralExpr) ctx.Read(),
                0
                );
            }
        }
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgValidUntilRoleOption>
        {
            /// <summary>
            /// Holds the literal value or a nested builder for it. Neither keyword has a builder
            /// member.
            /// </summary>
            private BaseBuilder.Member<SqlLiteralExpr> literalExpr;

            /// <summary>
            /// Seeds the literal from the origin when there is one.
            /// </summary>
            public Builder(PgValidUntilRoleOption origin = null)
                : base(origin)
            {
                if (origin != null)
                    literalExpr.Value = origin.LiteralExpr;
            }

            public override int TypeId
            {
                get { return (PgConstants.ValidUntilRoleOption); }
            }

            public SqlLiteralExpr LiteralExpr
            {
                get { return literalExpr.Value; }
                // Rejects null, as the name-list builder does.
                set { literalExpr.SetValue(value ?? throw new ArgumentNullException("value", "LiteralExpr value can't be null."), this); }
            }

            public TBuilder GetLiteralExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a typed nested builder for the literal and stores it in the literalExpr
                // member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref literalExpr);
            }

            public void SetLiteralExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlLiteralExpr
            {
                // An attached builder is used when the node is built.
                literalExpr.SetBuilder((IAstBuilder<SqlLiteralExpr>)builder, this);
            }

            public MemberProxy<SqlLiteralExpr> GetLiteralExprSlot()
            {
                // The proxy reads and writes the literalExpr member through the ref-returning
                // lambda.
                return BaseBuilder.CreateMemberProxy<Builder, SqlLiteralExpr>(this, builder => ref builder.literalExpr);
            }

            /// <summary>
            /// Resolves the literal through GetValue rather than the explicit builder-then-value
            /// fallback used by PgUserNameRoleOption's BuildImpl. With an origin, the keywords come
            /// from the origin.
            /// </summary>
            protected override PgValidUntilRoleOption BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(literalExpr.GetValue(), CopyTrackerToken);

                // Without an origin, only the literal and comments are passed to PgEmit. An
                // ArgumentNullException from that call becomes the builder's missing-member
                // exception.
                try
                {
                    return PgEmit.Instance.ValidUntilRoleOption(literalExpr.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}
