/*
 * Represents a DATABASE statement as an AST node made of a DATABASE keyword and a name, both
 * stored by the shared abstract base TdDataBaseNameBase. The node exposes these two children in a
 * fixed order: keyword first, then name. Copying and replacing both create the new node through
 * TdEmit.Instance. The serializer writes the two children in slot order and reads them back in
 * that same order. The nested Builder edits only the name: with an origin it copies that node
 * under the new name, otherwise it asks TdEmit for a fresh node. Error nodes are made through the
 * factory from a location or from raw text, and they leave both children null.
 */
using Zenletia.Common;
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
    /// <summary>
    /// DATABASE databasename
    /// Defines the context of the immediately following SQL statement, 
    /// which is exclusively used by a Teradata ODBC client. 
    /// The specified database is a permanent database and can be a parent database, a child database, or a user.
    /// </summary>
    public class TdDataBaseName : TdDataBaseNameBase, IT12DataAst, ISqlUse
    {
        public const string NodeName = "DataBaseName";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623526123L;

        /// <summary>
        /// Always true, so ISqlUse callers are told that the named database acts as a schema
        /// context.
        /// </summary>
        public bool BehavesAsSchema
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the Name child, which is null on error nodes, because their constructors never
        /// assign it.
        /// </summary>
        public ISqlName GetContextName()
        {
            return Name;
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// database through; it only forces the null check to run before chaining to the unchecked
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDataBaseName(SqlKeyword database, SqlName name)
            : this(MemberValidation(database, name) ? database : null, name, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword database, SqlName name)
        {
            // Database is tested before Name, so when both are null the exception names
            // "Database"; when only Name is null it names "Name".
            string missing = database == null ? "Database" : name == null ? "Name" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdDataBaseName must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only sets this overload apart from the validating one; it skips the null
        /// check, and the serializer rebuilds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBaseName(SqlKeyword database, SqlName name, int __filler)
            : base(database, name, 0)
        {
        }

        /// <summary>
        /// Same null check as the location-free constructor, but it also records where the node
        /// came from in the source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDataBaseName(SqlKeyword database, SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(database, name) ? database : null, name)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDataBaseName(ref LocationInfo locationInfo, SqlKeyword database, SqlName name)
            : base(ref locationInfo, database, name)
        {
        }

        /// <summary>
        /// Error path: children are left unassigned and only the location and error flag reach the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBaseName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdDataBaseName(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error; the factory uses it for error nodes built from a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDataBaseName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDataBaseName(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// The kind id returned here is the same constant that Builder.TypeId reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.DataBaseName; }
        }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 is the name, matching SlotCount of 2 and the
        /// serializer's write order; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Database);
            }
            if (index == 1)
            {
                return slot.Fill((ICompound)Name);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdDataBaseName, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Lets TdDataBaseNameBase.Copy return a copy of this concrete type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdDataBaseNameBase CopyDataBaseNameBase(SqlName name, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(name, trackerTokenSource);
        }

        /// <summary>
        /// A null name keeps the current Name, and the DATABASE keyword is always reused from this
        /// node; TrackCopy then links the copy to this node using the given token source, which may
        /// be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDataBaseName Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdDataBaseName copy = TdEmit.Instance.CreateDataBaseName(Database, name ?? Name);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child passes through the replacer context, so either child may be swapped
            // before the new node is created.
            return TdEmit.Instance.CreateDataBaseName(ctx.Apply<SqlKeyword>(Database), ctx.Apply<SqlName>(Name));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDataBaseName, Builder>
        {
            protected override TdDataBaseName CreateErrorNode(ref LocationInfo location)
            {
                return new TdDataBaseName(ref location);
            }

            protected override TdDataBaseName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDataBaseName(text);
            }

            public override Builder CreateBuilder(TdDataBaseName node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdDataBaseName>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The order here must match the order of the Read calls in CreateObject: keyword
            /// first, then name.
            /// </summary>
            protected override void WriteChildren(TdDataBaseName node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Database);
                ctx.Write<SqlName>(node.Name);
            }

            protected override TdDataBaseName CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked constructor, so deserialized children are not tested for
                // null.
                return new TdDataBaseName((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Only the name is a builder member; on the origin path the keyword comes from the origin
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDataBaseName>
        {
            private BaseBuilder.Member<SqlName> name;

            /// <summary>
            /// Seeds the name from the origin so that an unchanged build reproduces that name.
            /// </summary>
            public Builder(TdDataBaseName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.DataBaseName; }
            }

            public SqlName Name
            {
                get { return name.Value; }
                // A null name is rejected at once, not at build time.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The field is passed by ref so the shared helper can store the child builder in
                // it.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The proxy gets a ref accessor to the field, so edits through the slot change
                // this builder's name member.
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
            }

            /// <summary>
            /// With an origin, the origin is copied under the current name and keeps its keyword
            /// and copy tracking; without one, TdEmit builds a node from the name and the collected
            /// comments. In that path any ArgumentNullException is rethrown as a missing-member
            /// error.
            /// </summary>
            protected override TdDataBaseName BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.DataBaseName(name.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    /// <summary>
    /// Represents a Td AbstractDataBaseName expression.
    /// </summary>
    public abstract class TdDataBaseNameBase : SqlDataDefinitionLanguage, IT12DataAst
    {
        /// <summary>
        /// Readonly children set only by the non-error constructors; both stay null on error nodes.
        /// </summary>
        public readonly SqlKeyword Database;
        public readonly SqlName Name;
        /// <summary>
        /// Filled by the static constructor from TdLanguageServices.InitToken; each constructor
        /// reads it into a discard, so that static initialization has run before any node of this
        /// kind exists.
        /// </summary>
        private static readonly Nil InitToken;
        public const string NodeName = "DataBaseNameBase";

        [ExcludeFromCodeCoverage]
        protected abstract TdDataBaseNameBase CopyDataBaseNameBase(SqlName name, ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// Dispatches to the subclass hook, so a caller holding the base type gets a copy of the
        /// concrete node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDataBaseNameBase Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyDataBaseNameBase(name, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected TdDataBaseNameBase(SqlKeyword database, SqlName name, int __filler)
            : base(0)
        {
            _ = InitToken;
            Database = database;
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected TdDataBaseNameBase(ref LocationInfo locationInfo, SqlKeyword database, SqlName name)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Database = database;
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected TdDataBaseNameBase(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdDataBaseNameBase(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdDataBaseNameBase(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdDataBaseNameBase(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Every node of this hierarchy reports TdLanguageServices.Instance as its language
        /// services.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        static TdDataBaseNameBase()
        {
            InitToken = TdLanguageServices.InitToken;
        }
    }
}
