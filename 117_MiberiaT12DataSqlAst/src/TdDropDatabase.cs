/*
 * Represents DROP DATABASE name as an AST node. It extends TdDataBaseNameBase, which holds the
 * DATABASE keyword and the name, and adds a DROP keyword as the first child. The three children
 * are exposed as slots in the order Drop, Database, Name, and the serializer writes and reads them
 * in that same order. Copying and replacing create the new node through TdEmit.CreateDropDatabase.
 * The nested Builder edits only the name and keeps both keywords from its origin when it has one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS0114 // Member hides inherited member; missing override keyword

namespace Miberia.T12Data.Sql.Ast
{
    [Assessment.AssessmentMode.Attributes.GrammarElement("DROP DATABASE", true, false)]
    [Assessment.AssessmentMode.Attributes.Category("DDL", true, false)]
    public class TdDropDatabase : TdDataBaseNameBase, IT12DataAst
    {
        /// <summary>
        /// Assigned by the non-error constructors after the base has set Database and Name; it
        /// stays null on error nodes.
        /// </summary>
        [Compound.First]
        public readonly SqlKeyword Drop;
        public const string NodeName = "DropDatabase";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623528379L;

        /// <summary>
        /// The validation call runs before chaining and either throws or yields drop unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDropDatabase(SqlKeyword drop, SqlKeyword database, SqlName name)
            : this(MemberValidation(drop, database, name) ? drop : null, database, name, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword database, SqlName name)
        {
            // Members are tested in the order Drop, Database, Name, and the first null one is
            // named; for example, a null database together with a null name reports "Database".
            string missing = drop == null ? "Drop" : database == null ? "Database" : name == null ? "Name" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdDropDatabase must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int only sets this overload apart from the validating one; deserialization uses it
        /// without null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropDatabase(SqlKeyword drop, SqlKeyword database, SqlName name, int __filler)
            : base(database, name, 0)
        {
            Drop = drop;
        }

        [ExcludeFromCodeCoverage]
        internal TdDropDatabase(SqlKeyword drop, SqlKeyword database, SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, database, name) ? drop : null, database, name)
        {
        }

        /// <summary>
        /// Same as the unchecked constructor but also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropDatabase(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword database, SqlName name)
            : base(ref locationInfo, database, name)
        {
            Drop = drop;
        }

        [ExcludeFromCodeCoverage]
        protected TdDropDatabase(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdDropDatabase(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always an error node; used by the factory for error nodes built from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDropDatabase(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDropDatabase(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.DropDatabase; }
        }

        /// <summary>
        /// Slot 0 is DROP, slot 1 is DATABASE and slot 2 is the name, matching SlotCount of 3; any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Drop);
                case 1:
                    return slot.Fill((Atom)Database);
                case 2:
                    return slot.Fill((ICompound)Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdDropDatabase, Builder> Factory
        {
            // Created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Lets TdDataBaseNameBase.Copy return a TdDropDatabase.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdDataBaseNameBase CopyDataBaseNameBase(SqlName name, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(name, trackerTokenSource);
        }

        /// <summary>
        /// A null name keeps the current Name; both keywords are always reused from this node, and
        /// the copy is linked to this node through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDropDatabase Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdDropDatabase copy = TdEmit.Instance.CreateDropDatabase(Drop, Database, name ?? Name);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the three children passes through the replacer context before the node is
            // recreated.
            return TdEmit.Instance.CreateDropDatabase(ctx.Apply<SqlKeyword>(Drop), ctx.Apply<SqlKeyword>(Database), ctx.Apply<SqlName>(Name));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDropDatabase, Builder>
        {
            protected override TdDropDatabase CreateErrorNode(ref LocationInfo location)
            {
                return new TdDropDatabase(ref location);
            }

            protected override TdDropDatabase CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDropDatabase(text);
            }

            public override Builder CreateBuilder(TdDropDatabase node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdDropDatabase>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order Drop, Database, Name must match the three Read calls in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(TdDropDatabase node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Drop);
                ctx.Write<SqlKeyword>(node.Database);
                ctx.Write<SqlName>(node.Name);
            }

            protected override TdDropDatabase CreateObject(SerializerContext ctx)
            {
                // The arguments are evaluated left to right, so the reads arrive in the order they
                // were written.
                return new TdDropDatabase((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Only the name is editable; the keywords come from the origin, or from TdEmit when there
        /// is no origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDropDatabase>
        {
            private BaseBuilder.Member<SqlName> name;

            /// <summary>
            /// Seeds the name from the origin so that a build without edits keeps the original
            /// name.
            /// </summary>
            public Builder(TdDropDatabase origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.DropDatabase; }
            }

            public SqlName Name
            {
                get { return name.Value; }
                // A null name throws immediately in the setter.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the field by ref so the shared helper can attach the child builder to it.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
            }

            /// <summary>
            /// With an origin, the result is a copy carrying the current name and the copy-tracker
            /// token; otherwise TdEmit builds the node from the name and comments, and an
            /// ArgumentNullException is turned into a missing-member error.
            /// </summary>
            protected override TdDropDatabase BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.DropDatabase(name.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
