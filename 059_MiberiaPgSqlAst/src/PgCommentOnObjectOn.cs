/*
 * Models a COMMENT ON statement whose target object is named relative to a table, as an immutable
 * node with four children: a kind keyword, the object name, the ON keyword and the table name.
 * Tree walkers see these as slots 0 to 3 in declaration order, and the serializer writes and reads
 * them in that same order. New nodes come from PgEmit.Instance, through a builder, a partial Copy
 * or a Replace pass. The builder keeps the keyword and both names but has no member for ON.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// PG COMMENT ON object ON table.
    /// </summary>
    public class PgCommentOnObjectOn : PgCompound, ISqlCommentType
    {
        /// <summary>
        /// Field order matches slot indices 0 to 3 in GetSlot and the order used by the serializer.
        /// </summary>
        public readonly PgCommentOnObjectOnKeyword Keyword;
        public readonly SqlName ObjectName;
        public readonly SqlKeyword On;
        public readonly SqlName TableName;

        public const string NodeName = "CommentOnObjectOn";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723731581102L;

        public string GetCommentType() { return this.Keyword.Text; }

        [ExcludeFromCodeCoverage]
        internal PgCommentOnObjectOn(PgCommentOnObjectOnKeyword keyword, SqlName objectName, SqlKeyword on, SqlName tableName)
            : this(MemberValidation(keyword, objectName, on, tableName) ? keyword : null, objectName, on, tableName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgCommentOnObjectOnKeyword keyword, SqlName objectName, SqlKeyword on, SqlName tableName)
        {
            // Checks members in declaration order and reports only the first null one; for
            // example, with objectName and tableName both null, the exception names "ObjectName".
            string missing = keyword == null ? "Keyword"
                : objectName == null ? "ObjectName"
                : on == null ? "On"
                : tableName == null ? "TableName"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "PgCommentOnObjectOn must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgCommentOnObjectOn(PgCommentOnObjectOnKeyword keyword, SqlName objectName, SqlKeyword on, SqlName tableName, int __filler)
            : base(0)
        {
            this.Keyword = keyword;
            ObjectName = objectName;
            On = on;
            TableName = tableName;
        }

        [ExcludeFromCodeCoverage]
        internal PgCommentOnObjectOn(PgCommentOnObjectOnKeyword keyword, SqlName objectName, SqlKeyword on, SqlName tableName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, objectName, on, tableName) ? keyword : null, objectName, on, tableName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCommentOnObjectOn(ref LocationInfo locationInfo, PgCommentOnObjectOnKeyword keyword, SqlName objectName, SqlKeyword on, SqlName tableName)
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            ObjectName = objectName;
            On = on;
            TableName = tableName;
        }

        [ExcludeFromCodeCoverage]
        protected PgCommentOnObjectOn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgCommentOnObjectOn(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgCommentOnObjectOn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCommentOnObjectOn(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.CommentOnObjectOn; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices follow field order, and anything outside 0 to 3 throws.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)this.Keyword);
                case 1:
                    return slot.Fill((ICompound)ObjectName);
                case 2:
                    return slot.Fill((Atom)On);
                case 3:
                    return slot.Fill((ICompound)TableName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PgCommentOnObjectOn, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public PgCommentOnObjectOn Copy(PgCommentOnObjectOnKeyword keyword = null, SqlName objectName = null, SqlName tableName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each null argument keeps this node's value, and On is always taken from this node;
            // for example, Copy(tableName: t) yields a node with the same Keyword, ObjectName and
            // On and with TableName t.
            PgCommentOnObjectOn copy = PgEmit.Instance.CreateCommentOnObjectOn(keyword ?? this.Keyword, objectName ?? ObjectName, On, tableName ?? TableName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including On, passes through ctx.Apply before the replacement node is
            // emitted.
            return PgEmit.Instance.CreateCommentOnObjectOn(ctx.Apply<PgCommentOnObjectOnKeyword>(this.Keyword), ctx.Apply<SqlName>(ObjectName), ctx.Apply<SqlKeyword>(On), ctx.Apply<SqlName>(TableName));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgCommentOnObjectOn, Builder>
        {
            protected override PgCommentOnObjectOn CreateErrorNode(ref LocationInfo location)
            {
                return new PgCommentOnObjectOn(ref location);
            }

            protected override PgCommentOnObjectOn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCommentOnObjectOn(text);
            }

            public override Builder CreateBuilder(PgCommentOnObjectOn node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgCommentOnObjectOn>
        {
            public override long Key
            {
                get { return PgCommentOnObjectOn.uniqueKey; }
            }

            protected override void WriteChildren(PgCommentOnObjectOn node, SerializerContext ctx)
            {
                ctx.Write<PgCommentOnObjectOnKeyword>(node.Keyword);
                ctx.Write<SqlName>(node.ObjectName);
                ctx.Write<SqlKeyword>(node.On);
                ctx.Write<SqlName>(node.TableName);
            }

            protected override PgCommentOnObjectOn CreateObject(SerializerContext ctx)
            {
                // The four reads must follow WriteChildren's order, because each result is cast to
                // the type expected at that position.
                return new PgCommentOnObjectOn((PgCommentOnObjectOnKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgCommentOnObjectOn>
        {
            private PgCommentOnObjectOnKeyword keyword;
            private BaseBuilder.Member<SqlName> objectName;
            private BaseBuilder.Member<SqlName> tableName;

            public Builder(PgCommentOnObjectOn origin = null)
                : base(origin)
            {
                // Seeding from the origin lets setters change single members while the rest keep
                // the origin's values.
                if (origin != null)
                {
                    keyword = origin.Keyword;
                    objectName.Value = origin.ObjectName;
                    tableName.Value = origin.TableName;
                }
            }

            public override int TypeId
            {
                get { return PgConstants.CommentOnObjectOn; }
            }

            public PgCommentOnObjectOnKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Null is accepted only when an origin exists, because BuildImpl then hands it
                    // to Origin.Copy, where a null keyword means keep the origin's keyword.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    keyword = value;
                    SetModified();
                }
            }

            public SqlName ObjectName
            {
                get { return objectName.Value; }
                // Unlike Keyword, a null name throws even when the builder has an origin.
                set { objectName.SetValue(value ?? throw new ArgumentNullException("value", "ObjectName value can't be null."), this); }
            }

            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by ref so GetBuilder works on the objectName member itself
                // rather than on a copy.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref objectName);
            }

            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                objectName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetObjectNameSlot()
            {
                // The ref-returning lambda gives the proxy direct access to the builder's
                // objectName field.
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.objectName);
            }

            public SqlName TableName
            {
                get { return tableName.Value; }
                set { tableName.SetValue(value ?? throw new ArgumentNullException("value", "TableName value can't be null."), this); }
            }

            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same mechanism as GetObjectNameBuilder, applied to the tableName member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref tableName);
            }

            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                tableName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetTableNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.tableName);
            }

            protected override PgCommentOnObjectOn BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the current member values go to Copy, and any that are null
                    // fall back to the origin's values.
                    return Origin.Copy(keyword, objectName.GetValue(), tableName.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, emission receives the keyword, both names and the
                    // comments; an ArgumentNullException it raises is rethrown as the builder's
                    // missing-member exception.
                    return PgEmit.Instance.CommentOnObjectOn(keyword, objectName.GetValue(), tableName.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
