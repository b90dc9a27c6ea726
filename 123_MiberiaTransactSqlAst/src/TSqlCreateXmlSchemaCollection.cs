/*
 * Represents a T-SQL CREATE XML SCHEMA COLLECTION statement as an immutable syntax-tree node with
 * seven children: five keyword tokens, a name and a content expression. The validating
 * constructors reject any null child through MemberValidation before the fields are assigned.
 * Other constructors build error nodes from a source location or from raw atom text. GetSlot, the
 * Serializer and Replace all visit the children in the same fixed order, 0 to 6. Copy, Replace and
 * Builder.BuildImpl never change a node; each one makes a new node through TSqlEmit.Instance. The
 * Builder exposes only Name and Content, so the keyword children always come from the origin node
 * or from the emitter.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Serialization = Zenletia.Common.Serialization;

#pragma warning disable CS1591

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlCreateXmlSchemaCollection : Miberia.AnsiSql.AST.SqlDataDefinitionLanguage, ITSqlAst, IAst, IVisitable<IAst>, ILocatable
    {
        /// <summary>
        /// These readonly children are assigned only in constructors, so any change means building
        /// a new node. In nodes built through the validating constructors, none of the seven is
        /// null.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Create;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Xml;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Schema;
        public readonly TSqlKeyword Collection;
        public readonly Miberia.AnsiSql.AST.SqlName Name;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Aas;
        public readonly Miberia.AnsiSql.AST.SqlExpr Content;

        public const string NodeName = "CreateXmlSchemaCollection";

        #region Node Implementation

        /** Constructors */
        [ExcludeFromCodeCoverage]
        internal TSqlCreateXmlSchemaCollection(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword xml, Miberia.AnsiSql.AST.SqlKeyword schema, TSqlKeyword collection, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlExpr content)
        : this(MemberValidation(create, xml, schema, collection, name, aas, content) ? create : default(Miberia.AnsiSql.AST.SqlKeyword), xml, schema, collection, name, aas, content, 0) { }
        /// <summary>
        /// Runs inside the constructor initializer, so a null child is rejected before the chained
        /// constructor assigns any field. It returns true only so that the caller's ternary passes
        /// `create` through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword xml, Miberia.AnsiSql.AST.SqlKeyword schema, TSqlKeyword collection, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlExpr content)
        {
            // Checks the children in declaration order and reports only the first null one. For
            // example, if both xml and content are null, the exception names Xml.
            string missingMember =
                create == null ? nameof(Create) :
                xml == null ? nameof(Xml) :
                schema == null ? nameof(Schema) :
                collection == null ? nameof(Collection) :
                name == null ? nameof(Name) :
                aas == null ? nameof(Aas) :
                content == null ? nameof(Content) :
                default(String);
            if (missingMember != null)
                throw new System.ArgumentNullException(missingMember, $"{nameof(TSqlCreateXmlSchemaCollection)} must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int parameter only separates this overload from the internal validating one
        /// with the same children. This overload skips MemberValidation, and the Serializer calls
        /// it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCreateXmlSchemaCollection(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword xml, Miberia.AnsiSql.AST.SqlKeyword schema, TSqlKeyword collection, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlExpr content, int __filler)
        : base(0)
        {
            // Every constructor discards a read of InitToken. The type's static constructor, which
            // loads the language, has run before any instance constructor body.
            _ = InitToken;
            
            Create = create;
            Xml = xml;
            Schema = schema;
            Collection = collection;
            Name = name;
            Aas = aas;
            Content = content;
        }
        /// <summary>
        /// This is the location-aware counterpart of the validating constructor. It validates
        /// first, then chains to the protected constructor that marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlCreateXmlSchemaCollection(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword xml, Miberia.AnsiSql.AST.SqlKeyword schema, TSqlKeyword collection, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlExpr content, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(create, xml, schema, collection, name, aas, content) ? create : default(Miberia.AnsiSql.AST.SqlKeyword), xml, schema, collection, name, aas, content) { }
        [ExcludeFromCodeCoverage]
        protected TSqlCreateXmlSchemaCollection(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword xml, Miberia.AnsiSql.AST.SqlKeyword schema, TSqlKeyword collection, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlExpr content)
        : base(ref locationInfo, false)
        {
            _ = InitToken;
            
            Create = create;
            Xml = xml;
            Schema = schema;
            Collection = collection;
            Name = name;
            Aas = aas;
            Content = content;
        }
        /// <summary>
        /// Sets only the base error flag and location. All seven children stay null, so callers of
        /// GetSlot or Copy on such a node get null children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCreateXmlSchemaCollection(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
            _ = InitToken;
            
        }
        /// <summary>
        /// Builds an error node from raw text atoms with no children. NodeFactory uses it when a
        /// statement's text cannot be shaped into this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlCreateXmlSchemaCollection(Sequence<PlainAtom> text)
        : base(text)
        {
            _ = InitToken;
            
        }
        /// <summary>
        /// Builds an error node at a location, always with isError true and no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlCreateXmlSchemaCollection(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
            _ = InitToken;
            
        }
        [ExcludeFromCodeCoverage]
        protected TSqlCreateXmlSchemaCollection(PlainAtom node)
        : base(node)
        {
            _ = InitToken;
            
        }

        /** Properties */
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Holds the same TSqlConstants value as Builder.TypeId, which ties builders to this
            // node type.
            get { return TSqlConstants.CreateXmlSchemaCollection; }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot order must stay in step with SlotCount, Serializer.WriteChildren and
            // Replace. Any index outside 0 to 6 throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Xml);
                case 2: return slot.Fill(Schema);
                case 3: return slot.Fill(Collection);
                case 4: return slot.Fill(Name);
                case 5: return slot.Fill(Aas);
                case 6: return slot.Fill(Content);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Equals the number of cases handled in GetSlot.
            get { return 7; }
        }

        /** AST operations */
        static TSqlCreateXmlSchemaCollection()
        {
            // Reads TSqlLanguageServices.InitToken so that the T-SQL language services are
            // initialised before the first node of this type exists.
            InitToken = TSqlLanguageServices.InitToken; // Loads language
        }

        private static readonly Zenletia.Common.Nil InitToken;

        // Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory
        : Factory<TSqlCreateXmlSchemaCollection, Builder>
        {
            /// <summary>
            /// Both overloads return childless error nodes, one positioned by location and one
            /// built from raw text.
            /// </summary>
            protected override TSqlCreateXmlSchemaCollection CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlCreateXmlSchemaCollection(ref location);
            }
            protected override TSqlCreateXmlSchemaCollection CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlCreateXmlSchemaCollection(text);
            }
            public override Builder CreateBuilder(TSqlCreateXmlSchemaCollection node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlCreateXmlSchemaCollection, Builder> Factory
        {
            // The NodeFactory is created on first access and cached in `factory` for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        // Copy
        [ExcludeFromCodeCoverage]
        public TSqlCreateXmlSchemaCollection
        Copy
        (
            Miberia.AnsiSql.AST.SqlName name = default(Miberia.AnsiSql.AST.SqlName)
            , Miberia.AnsiSql.AST.SqlExpr content = default(Miberia.AnsiSql.AST.SqlExpr)
            , ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // A null name or content keeps the current child, so Copy cannot clear either one. The
            // keyword children are always carried over. For example, Copy(content: x) returns a
            // node with the original Name and x as its Content.
            TSqlCreateXmlSchemaCollection copy = TSqlEmit.Instance.CreateCreateXmlSchemaCollection(Create, Xml, Schema, Collection, name ?? Name, Aas, content ?? Content);
            // Records the copy against the token source, so the copy stays linked to this node
            // when a tracker is supplied.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        // Replace
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Passes every child, in slot order, through the replacer context and rebuilds the
            // node from the results through the emitter.
            return TSqlEmit.Instance.CreateCreateXmlSchemaCollection(ctx.Apply(Create), ctx.Apply(Xml), ctx.Apply(Schema), ctx.Apply(Collection), ctx.Apply(Name), ctx.Apply(Aas), ctx.Apply(Content));
        }

        // Services
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

        // Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(Serialization.ISerializerDelegate))]
        internal class Serializer
        : CompoundSerializer<TSqlCreateXmlSchemaCollection>
        {
            /// <summary>
            /// The serializer's Key is the constant uniqueKey declared below.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The children are written in slot order. CreateObject must read them back in exactly
            /// this order and with these casts.
            /// </summary>
            protected override void WriteChildren(TSqlCreateXmlSchemaCollection node, Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Xml);
                ctx.Write(node.Schema);
                ctx.Write(node.Collection);
                ctx.Write(node.Name);
                ctx.Write(node.Aas);
                ctx.Write(node.Content);
            }
            /// <summary>
            /// Uses the overload with the filler argument, so deserialised children are not checked
            /// for null.
            /// </summary>
            protected override TSqlCreateXmlSchemaCollection CreateObject(Serialization.SerializerContext ctx)
            {
                return new TSqlCreateXmlSchemaCollection
                (
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (TSqlKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlName)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// This identifier is returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639283858058895259L;

        #endregion

        // Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlCreateXmlSchemaCollection>
        {                                                                                       
            /// <summary>
            /// Seeds the name and content members from the origin, so unset members fall back to
            /// the origin's values when the node is built.
            /// </summary>
            public Builder(TSqlCreateXmlSchemaCollection origin = default(TSqlCreateXmlSchemaCollection))
            : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    content.Value = origin.Content;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.CreateXmlSchemaCollection;
                }
            }

            /// <summary>
            /// Wraps the name value together with an optional nested builder.
            /// </summary>
            private Member<Miberia.AnsiSql.AST.SqlName> name;                                  /// <summary>Gets or sets the name to use when building a <see cref="TSqlCreateXmlSchemaCollection"/> object.</summary>
            public Miberia.AnsiSql.AST.SqlName Name                                            /// <remarks>Throws an System.ArgumentNullException on build if not set.</remarks>
            {
                get
                {
                    return this.name.Value;
                }
                set
                {
                    // Rejects null as soon as it is set, instead of at build time. Passing `this`
                    // lets the member mark the builder as modified.
                    this.name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a nested builder for the name slot, created through the given factory. The
            /// member is passed by ref so it can hold that builder.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder(factory, ref this.name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
            {
                // The static lambda returns the field by ref, so the proxy reads and writes this
                // builder's own name member.
                return CreateMemberProxy(this, static builder => ref builder.name);
            }

            /// <summary>
            /// Works the same way as `name`, but for the content expression.
            /// </summary>
            private Member<Miberia.AnsiSql.AST.SqlExpr> content;                               /// <summary>Gets or sets the content to use when building a <see cref="TSqlCreateXmlSchemaCollection"/> object.</summary>
            public Miberia.AnsiSql.AST.SqlExpr Content                                         /// <remarks>Throws an System.ArgumentNullException on build if not set.</remarks>
            {
                get
                {
                    return this.content.Value;
                }
                set
                {
                    this.content.SetValue(value ?? throw new System.ArgumentNullException("value", "Content value can't be null."), this);
                }
            }
            public TBuilder GetContentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder(factory, ref this.content);
            }
            public void SetContentBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.content.SetBuilder(builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetContentSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.content);
            }

            /// <summary>
            /// With an origin, the builder produces a copy. Name and content were seeded from the
            /// origin, so only the members the caller changed differ from it.
            /// </summary>
            protected override TSqlCreateXmlSchemaCollection BuildImpl()
            {
                if (Origin != default(TSqlCreateXmlSchemaCollection))
                    return Origin.Copy(name.GetValue(), content.GetValue(), CopyTrackerToken);

                try
                {
                    // Without an origin, the emitter supplies the keywords and attaches Comments.
                    // A missing name or content surfaces as ArgumentNullException, which is
                    // rethrown as a missing-member exception.
                    return TSqlEmit.Instance.CreateXmlSchemaCollection(name.GetValue(), content.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
