/*
 * Defines a syntax-tree node pairing a keyword with a name, plus its error forms, child access,
 * copying, serialization and builder. The internal constructors null-check both members before
 * storing them, while the serializer calls the unchecked filler constructor. GetSlot exposes the
 * two children by position. Copy, Replace and the Builder create new nodes through TdEmit.Instance
 * rather than calling constructors directly. The Builder tracks only the name, and with an origin
 * node the keyword is taken from that origin.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class TdLogAccessDatabase : TdLogAccessObject
    {
        /// <summary>
        /// Child at slot 0. Validated nodes always have it set, but the error-node constructors
        /// leave both fields null.
        /// </summary>
        public readonly SqlKeyword Database;
        public readonly SqlName Name;

        new public const string NodeName = "LogAccessDatabase";
        /// <summary>
        /// Created by the Factory property on first access and reused afterwards.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs inside the chained call, before the base constructor, so a null
        /// member throws before any state is set. Because it returns only true or throws, the
        /// conditional always passes database through unchanged.
        /// </summary>
        internal TdLogAccessDatabase(SqlKeyword database, SqlName name)
            : this(
            MemberValidation(database, name)
            ? database
            : null,
            name, 0)
        {
        }

        /// <summary>
        /// Database is checked first, so when both members are null the exception names "Database".
        /// </summary>
        static bool MemberValidation(SqlKeyword database, SqlName name)
        {
            var errorMember =
                database == null
            ? "Database"
            : name == null
            ? "Name"
            : null;
            if (errorMember != null)
                throw new ArgumentNullException(errorMember, $"{nameof(TdLogAccessDatabase)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only separates this overload from the validating one. It stores the
        /// values without checks, which is what CreateObject relies on.
        /// </summary>
        protected TdLogAccessDatabase(SqlKeyword database, SqlName name, int __filler)
            : base(0)
        {
            Database = database;
            Name = name;
        }

        /// <summary>
        /// Performs the same validation as the location-free constructor, but records the source
        /// location and passes false for isError.
        /// </summary>
        internal TdLogAccessDatabase(SqlKeyword database, SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo,
            MemberValidation(database, name)
            ? database
            : null,
            name)
        {
        }

        protected TdLogAccessDatabase(ref LocationInfo locationInfo, SqlKeyword database, SqlName name)
            : base(ref locationInfo, false)
        {
            Database = database;
            Name = name;
        }

        protected TdLogAccessDatabase(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; Database and Name stay null.
        /// </summary>
        protected internal TdLogAccessDatabase(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node with a location only; isError is true and both members stay null.
        /// </summary>
        protected internal TdLogAccessDatabase(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected TdLogAccessDatabase(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType { get { return TdConstants.LogAccessDatabase; } }

        /// <summary>
        /// Index 0 maps to Database and 1 to Name, matching SlotCount of 2. Any other index throws
        /// ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Database);
                case 1: return slot.Fill(Name);
            }
            throw new ArgumentException("Index out of bounds");
        }
        protected override int SlotCount { get { return 2; } }

        public static Factory<TdLogAccessDatabase, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null name keeps the current Name, so Copy() with no arguments duplicates the node.
        /// Database is carried over unchanged in every case, and the new node is then passed to
        /// TrackCopy with the optional token source.
        /// </summary>
        public TdLogAccessDatabase Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateLogAccessDatabase(Database, name ?? Name);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Each child is passed through ctx.Apply, and a new node is emitted even when neither
        /// child changes.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateLogAccessDatabase(
                ctx.Apply(Database),
                ctx.Apply(Name)
                );
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdLogAccessDatabase, Builder>
        {
            protected override TdLogAccessDatabase CreateErrorNode(ref LocationInfo location)
            {
                return new TdLogAccessDatabase(ref location);
            }
            protected override TdLogAccessDatabase CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLogAccessDatabase(text);
            }
            public override TdLogAccessDatabase.Builder CreateBuilder(TdLogAccessDatabase node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdLogAccessDatabase>
        {
            /// <summary>
            /// Returns the constant uniqueKey, so every instance reports the same key.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Database then Name. CreateObject reads in this same order, so the two methods
            /// must change together.
            /// </summary>
            protected override void WriteChildren(TdLogAccessDatabase node, SerializerContext ctx)
            {
                ctx.Write(node.Database);
                ctx.Write(node.Name);
            }
            /// <summary>
            /// The casts assume the stream holds a keyword then a name. The filler constructor
            /// stores them without the null check.
            /// </summary>
            protected override TdLogAccessDatabase CreateObject(SerializerContext ctx)
            {
                return new TdLogAccessDatabase(
                (SqlKeyword)ctx.Read(),
                (SqlName)ctx.Read(), 0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdLogAccessDatabase>
        {
            /// <summary>
            /// The only member the builder tracks, so the keyword cannot be changed through it.
            /// </summary>
            Member<SqlName> name;

            /// <summary>
            /// When an origin is given, its Name seeds the member and BuildImpl later copies from
            /// that origin.
            /// </summary>
            public Builder(TdLogAccessDatabase origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }
            public override int TypeId { get { return TdConstants.LogAccessDatabase; } }

            public SqlName Name
            { get { return name.Value; } set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); } }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlName
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            { name.SetBuilder(builder, this); }
            public MemberProxy<SqlName> GetNameSlot()
            {
                // The static lambda returns a ref to this builder's own name field, so the proxy
                // reads and writes the live member.
                return CreateMemberProxy<TdLogAccessDatabase.Builder, SqlName>(this, static builder => ref builder.name);
            }

            /// <summary>
            /// With an origin, the origin's keyword is kept and only the name may differ. Without
            /// one, the node is emitted from the name and Comments, and an ArgumentNullException
            /// there is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TdLogAccessDatabase BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.LogAccessDatabase(name.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Serializer key for this node type, distinct from the one in TdLogAccessFunction.
        /// </summary>
        const long uniqueKey = 639276723623755278L;
    }
}
