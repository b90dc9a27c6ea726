/*
 * Represents a synonym's object name as a table reference: the node holds one SqlName child,
 * GetName returns it and GetTableAlias gives no alias. Validated internal constructors reject a
 * null name before storing it, and the serializer writes that name and rebuilds through the
 * unvalidated filler constructor. Builder keeps the name in a member slot, seeded from an origin
 * node, which can take either a value or a nested builder. BuildImpl copies the origin with that
 * name or emits a new node through SqlEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    //The node definition at least contains
    //    - Node name (constant)
    //    - Base class (SqlCompound, implementing ISqlTableReference)
    //    - Members (SqlName ObjectName)
    public class SqlSynonymObjectName : SqlCompound, ISqlTableReference
    {
        /// <summary>
        /// Child at slot 0; error-node constructors leave it null, so GetName returns null for
        /// those nodes.
        /// </summary>
        public readonly SqlName ObjectName;
        public const string NodeName = "SynonymObjectName";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723486477665L;

        public ISqlName GetName()
        {
            return ObjectName;
        }

        /// <summary>
        /// Always null: this node carries no alias.
        /// </summary>
        public ISqlName GetTableAlias()
        {
            return null;
        }

        /// <summary>
        /// A null name throws ArgumentNullException naming "ObjectName" before the base constructor
        /// runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSynonymObjectName(SqlName objectName) : this(MemberValidation(objectName) ? objectName : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName objectName)
        {
            string missingMember = objectName is null ? "ObjectName" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlSynonymObjectName must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the name with no null check; Serializer.CreateObject uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSynonymObjectName(SqlName objectName, int __filler) : base(0)
        {
            ObjectName = objectName;
        }

        /// <summary>
        /// Validates, then forwards to the located overload, which sets isError to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSynonymObjectName(SqlName objectName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(objectName) ? objectName : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSynonymObjectName(ref LocationInfo locationInfo, SqlName objectName) : base(ref locationInfo, false)
        {
            ObjectName = objectName;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSynonymObjectName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlSynonymObjectName(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only constructor yields an error node; NodeFactory.CreateErrorNode calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSynonymObjectName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSynonymObjectName(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.SynonymObjectName; }
        }

        /// <summary>
        /// The name is a compound child, so it is filled through the ICompound overload rather than
        /// as an atom; indexes other than 0 throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)ObjectName);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlSynonymObjectName, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null objectName keeps the current name: Copy() reuses ObjectName, while Copy(n) puts n
        /// in its place; either way TrackCopy then links the copy to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSynonymObjectName Copy(SqlName objectName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlSynonymObjectName copy = SqlEmit.Instance.CreateSynonymObjectName(objectName ?? ObjectName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// ctx.Apply may substitute the name, and the result is emitted as a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateSynonymObjectName(ctx.Apply<SqlName>(ObjectName));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSynonymObjectName, Builder>
        {
            protected override SqlSynonymObjectName CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSynonymObjectName(ref location);
            }

            protected override SqlSynonymObjectName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSynonymObjectName(text);
            }

            public override Builder CreateBuilder(SqlSynonymObjectName node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlSynonymObjectName>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlSynonymObjectName node, SerializerContext ctx)
            {
                ctx.Write<SqlName>(node.ObjectName);
            }

            /// <summary>
            /// Reads the one child written by WriteChildren and stores it without validation.
            /// </summary>
            protected override SqlSynonymObjectName CreateObject(SerializerContext ctx)
            {
                return new SqlSynonymObjectName((SqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSynonymObjectName>
        {
            /// <summary>
            /// Backing slot for the name, passed by ref to the base builder helpers so they work on
            /// this field directly.
            /// </summary>
            private BaseBuilder.Member<SqlName> objectName;

            /// <summary>
            /// When built from an existing node the slot starts with that node's name, so
            /// BuildImpl's copy keeps it unless it is changed.
            /// </summary>
            public Builder(SqlSynonymObjectName origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    objectName.Value = origin.ObjectName;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.SynonymObjectName; }
            }

            public SqlName ObjectName
            {
                get { return objectName.Value; }
                // Null is refused here with ArgumentNullException; SetValue also receives this
                // builder.
                set { objectName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ObjectName value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for the name, obtained from the base GetBuilder with the
            /// given factory and the slot passed by ref.
            /// </summary>
            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref objectName);
            }

            /// <summary>
            /// Puts a nested builder into the slot instead of a value, cast to the SqlName builder
            /// interface.
            /// </summary>
            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                objectName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy reach the slot field on this builder.
            /// </summary>
            public MemberProxy<SqlName> GetObjectNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.objectName);
            }

            /// <summary>
            /// The slot's GetValue() is passed in both branches: with an Origin it goes to Copy,
            /// where a null result keeps the origin's name; without one SqlEmit builds the node,
            /// and an ArgumentNullException is mapped by GetMissingMemberException.
            /// </summary>
            protected override SqlSynonymObjectName BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(objectName.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.SynonymObjectName(objectName.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
