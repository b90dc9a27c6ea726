/*
 * Represents the T-SQL XML data type with its optional typed-schema clause as an immutable
 * syntax-tree node. The tokens are kept in source order: an optional bracket pair around the type
 * alias keyword, an opening parenthesis, an optional schema facet keyword, the schema collection
 * name and a closing parenthesis. The slot accessors, the Serializer and Replace all walk these
 * seven children in that same order. Copy and the Builder rebuild nodes through TSqlEmit: Copy
 * keeps any member that is left unspecified, while the Builder keeps bracket presence as nullable
 * flags and the schema facet as a bare keyword, and resolves them when it builds.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    
    public class TSqlXmlType : AnsiSql.AST.SqlDataType
    {

#region Constants

        public const string NodeName = "XmlType";

        /// <summary>
        /// Every constructor reads this shared token and discards it.
        /// </summary>
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Key returned by the Serializer to tell this node type apart from the other serializer
        /// delegates; it must remain unique and unchanged.
        /// </summary>
        private const long uniqueKey = 639276723842645269L;

#endregion


#region Data

        /// <summary>
        /// The brackets are optional, so Lbracket and Rbracket may be empty; TypeAlias, Lpar,
        /// XmlSchemaCollection and Rpar are required and are checked for null by MemberValidation.
        /// </summary>
        public readonly Option<SqlPunctuator> Lbracket;

        public readonly SqlTypeAliasKeywordBase TypeAlias;

        public readonly Option<SqlPunctuator> Rbracket;

        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// The facet keyword placed before the collection name inside the parentheses; it is empty
        /// when none is present.
        /// </summary>
        public readonly Option<TSqlXmlFacetArgumentKeyword> Schema;

        public readonly SqlName XmlSchemaCollection;

        public readonly SqlPunctuator Rpar;

#endregion
        
        /// <summary>
        /// Always reports the XML keyword as the data type, whatever alias spelling the node holds.
        /// </summary>
        public override SqlType Value 
        { 
            get { return (SqlType)Miberia.AnsiSql.AST.Keyword.Xml; } 
        }

        /// <summary>
        /// The format argument is ignored; the name is the text of the alias keyword's kind, so the
        /// bracket tokens never appear in it.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return TypeAlias.Kind.ToText();
        }

        /// <summary>
        /// Yields exactly one element, the empty string.
        /// </summary>
        public override IEnumerable<string> Names 
        { 
            get {
                yield return string.Empty;
            } 
        }

#region Constructors

        /// <summary>
        /// Checks the four required members in declaration order and reports only the first null
        /// one; for example, with both lpar and rpar null, the exception names "Lpar". The optional
        /// members are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlTypeAliasKeywordBase typeAlias, SqlPunctuator lpar, SqlName xmlSchemaCollection, SqlPunctuator rpar)
        {
            string nullArgument =
                    typeAlias == null  ? "TypeAlias" :  
                    lpar == null  ? "Lpar" :  
                    xmlSchemaCollection == null  ? "XmlSchemaCollection" :  
                    rpar == null  ? "Rpar" : null;

            if (nullArgument != null)
            {
                throw new ArgumentNullException(nullArgument, "TSqlXmlType must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The validation call is the condition of the ternary, so it runs before delegation, and
        /// since it never returns false, lbracket always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlXmlType(Option<SqlPunctuator> lbracket, SqlTypeAliasKeywordBase typeAlias, Option<SqlPunctuator> rbracket, SqlPunctuator lpar, Option<TSqlXmlFacetArgumentKeyword> schema, SqlName xmlSchemaCollection, SqlPunctuator rpar) : this(MemberValidation(typeAlias, lpar, xmlSchemaCollection, rpar) ? lbracket : default, typeAlias, rbracket, lpar, schema, xmlSchemaCollection, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        internal TSqlXmlType(Option<SqlPunctuator> lbracket, SqlTypeAliasKeywordBase typeAlias, Option<SqlPunctuator> rbracket, SqlPunctuator lpar, Option<TSqlXmlFacetArgumentKeyword> schema, SqlName xmlSchemaCollection, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(typeAlias, lpar, xmlSchemaCollection, rpar) ? lbracket : default, typeAlias, rbracket, lpar, schema, xmlSchemaCollection, rpar) { }

        /// <summary>
        /// The __filler argument is ignored; this overload assigns the members without validation,
        /// and the Serializer's CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlXmlType(Option<SqlPunctuator> lbracket, SqlTypeAliasKeywordBase typeAlias, Option<SqlPunctuator> rbracket, SqlPunctuator lpar, Option<TSqlXmlFacetArgumentKeyword> schema, SqlName xmlSchemaCollection, SqlPunctuator rpar, int __filler)
            :
                base(0)
        {
            _ = InitToken;
            Lbracket = lbracket;
                        TypeAlias = typeAlias;
                        Rbracket = rbracket;
                        Lpar = lpar;
                        Schema = schema;
                        XmlSchemaCollection = xmlSchemaCollection;
                        Rpar = rpar;
        }

        /// <summary>
        /// Like the filler overload it assigns the members unchecked, and it passes false as the
        /// error flag to the base along with the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlXmlType(ref LocationInfo locationInfo, Option<SqlPunctuator> lbracket, SqlTypeAliasKeywordBase typeAlias, Option<SqlPunctuator> rbracket, SqlPunctuator lpar, Option<TSqlXmlFacetArgumentKeyword> schema, SqlName xmlSchemaCollection, SqlPunctuator rpar)
            :           
                base(ref locationInfo, false)
        {
            _ = InitToken;
            Lbracket = lbracket;
                        TypeAlias = typeAlias;
                        Rbracket = rbracket;
                        Lpar = lpar;
                        Schema = schema;
                        XmlSchemaCollection = xmlSchemaCollection;
                        Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlXmlType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlXmlType( Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error node; NodeFactory uses it for location-based recovery,
        /// which leaves every member at its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlXmlType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlXmlType(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }



#endregion

#region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.XmlType;
            }
        }


        /// <summary>
        /// The case order mirrors the source order of the tokens. The optional members fill the
        /// slot through their Option, and the others through the slot. Any index outside 0 to 6
        /// throws, matching SlotCount of 7.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return Lbracket.Fill(ref slot);
            case 1:
                return slot.Fill(TypeAlias);
            case 2:
                return Rbracket.Fill(ref slot);
            case 3:
                return slot.Fill(Lpar);
            case 4:
                return Schema.Fill(ref slot);
            case 5:
                return slot.Fill(XmlSchemaCollection);
            case 6:
                return slot.Fill(Rpar);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 7;
            }
        }

#endregion

#region Factory

        /// <summary>
        /// Created lazily on first access and cached in the static field afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlXmlType, TSqlXmlType.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

#endregion
        
#region Copy

        /// <summary>
        /// For the bracket flags, null keeps the current token, true inserts a fresh bracket
        /// punctuator and false removes it. For example, Copy(lbracket: false) yields the same type
        /// without its opening bracket. A null schema keeps the current facet, while a supplied
        /// Option, even an empty one, replaces it. Lpar and Rpar are always reused and cannot be
        /// changed through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlXmlType Copy(
            bool? lbracket = default(bool?),
            SqlTypeAliasKeywordBase typeAlias = null,
            bool? rbracket = default(bool?),
            Option<TSqlXmlFacetArgumentKeyword>? schema = default(Option<TSqlXmlFacetArgumentKeyword>?),
            SqlName xmlSchemaCollection = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateXmlType(
                !lbracket.HasValue
                    ? Lbracket
                    : lbracket.Value ?
                        (Option<SqlPunctuator>) (SqlPunctuator) Miberia.AnsiSql.AST.Punctuator.Lbracket :
                        Option.Empty,
                typeAlias ?? TypeAlias,
                !rbracket.HasValue
                    ? Rbracket
                    : rbracket.Value ?
                        (Option<SqlPunctuator>) (SqlPunctuator) Miberia.AnsiSql.AST.Punctuator.Rbracket :
                        Option.Empty,
                Lpar,
                schema.HasValue
                    ? schema.Value
                    : Schema,
                xmlSchemaCollection ?? XmlSchemaCollection,
                Rpar);
            // Records the new node against the optional tracker token source before returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

#endregion

#region Replace

        /// <summary>
        /// Every child, the optional ones included, goes through the replacer, and the results are
        /// assembled in the same order that CreateXmlType takes them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateXmlType(
                ctx.Apply(Lbracket),
                ctx.Apply(TypeAlias),
                ctx.Apply(Rbracket),
                ctx.Apply(Lpar),
                ctx.Apply(Schema),
                ctx.Apply(XmlSchemaCollection),
                ctx.Apply(Rpar));
        }

#endregion

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }


#region Factory Classes

#region NodeFactory

        [ExcludeFromCodeCoverage]
        private class NodeFactory :
            Zenletia.Common.AST.Factory<TSqlXmlType, TSqlXmlType.Builder>
        {
            protected override TSqlXmlType CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlXmlType(
                    ref location);
            }

            protected override TSqlXmlType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlXmlType(
                    text);
            }

            public override TSqlXmlType.Builder CreateBuilder(TSqlXmlType node)
            {
                return new Builder(node);
            }
        }

#endregion

  
#region Serializer

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer :
            Zenletia.Common.AST.Compound.CompoundSerializer<TSqlXmlType>
        {
            public override long Key
            {
                get { return uniqueKey ; }
            }

            /// <summary>
            /// Optional members serialize themselves, including whether they are present, while
            /// required ones go through ctx.Write; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(TSqlXmlType node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Lbracket.Serialize(ctx);
                ctx.Write<SqlTypeAliasKeywordBase>(node.TypeAlias);
                node.Rbracket.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Lpar);
                node.Schema.Serialize(ctx);
                ctx.Write<SqlName>(node.XmlSchemaCollection);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            /// <summary>
            /// Mirrors WriteChildren one read per child; reordering either method would cast the
            /// wrong child or read the stream out of step.
            /// </summary>
            protected override TSqlXmlType CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)

            {
                return new TSqlXmlType(
                    Option<SqlPunctuator>.Read(ctx),
                    (SqlTypeAliasKeywordBase) ctx.Read(),
                    Option<SqlPunctuator>.Read(ctx),
                    (SqlPunctuator) ctx.Read(),
                    Option<TSqlXmlFacetArgumentKeyword>.Read(ctx),
                    (SqlName) ctx.Read(),
                    (SqlPunctuator) ctx.Read(),
                    0);
            }
        }

#endregion

#region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlXmlType>
        {
            /// <summary>
            /// Bracket presence is kept as a nullable flag rather than a token. Null means
            /// unspecified, and BuildImpl passes it on as such.
            /// </summary>
            private bool? lbracket;

            private SqlTypeAliasKeywordBase typeAlias;

            private bool? rbracket;

            /// <summary>
            /// Stored as a bare keyword, not an Option; the Builder does not record the schema
            /// facet as absent, it only holds null.
            /// </summary>
            private TSqlXmlFacetArgumentKeyword schema;

            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> xmlSchemaCollection;

            /// <summary>
            /// The bracket flags and the schema are copied only when the origin has them, so a
            /// missing bracket leaves the flag null, not false; when built through Copy, a null
            /// flag keeps the origin's empty bracket either way.
            /// </summary>
            public Builder(TSqlXmlType origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Lbracket.HasValue)
                    {
                        lbracket = origin.Lbracket.HasValue;
                    }
                                        typeAlias = origin.TypeAlias;
                                        if (origin.Rbracket.HasValue)
                    {
                        rbracket = origin.Rbracket.HasValue;
                    }
                                        if (origin.Schema.HasValue)
                    {
                        schema = origin.Schema.Value;
                    }
                                        xmlSchemaCollection.Value = origin.XmlSchemaCollection;
                }
            }
            public override int TypeId
            {
                get {  return TSqlConstants.XmlType; }
            }

            public bool? Lbracket
            {
                get { return lbracket;  }
                set
                {
                    lbracket = value;
                    SetModified();
                }
            }

            public SqlTypeAliasKeywordBase TypeAlias
            {
                get { return typeAlias;  }

                // Null is allowed only when there is an origin, because Copy then falls back to
                // the origin's alias; without an origin, a null alias is rejected here.
                set
                {
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "TypeAlias value can't be null.");
                    }

                    typeAlias = value;
                    SetModified();
                }
            }

            public bool? Rbracket
            {
                get { return rbracket;  }
                set
                {
                    rbracket = value;
                    SetModified();
                }
            }

 public TSqlXmlFacetArgumentKeyword Schema
            {
                get { return schema;  }
                set
                {
                    schema = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Null is rejected at once; a never-set value is caught only when BuildImpl runs.
            /// </summary>
            public SqlName XmlSchemaCollection
            {
                get { return xmlSchemaCollection.Value; }
                set
                {
                    xmlSchemaCollection.SetValue(
                        value ?? throw new ArgumentNullException("value", "XmlSchemaCollection value can't be null."),
                        this);
                }
            }
       
            public TBuilder GetXmlSchemaCollectionBuilder<TNode, TBuilder>(
                Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : Zenletia.Common.AST.BaseBuilder,
                                 Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref xmlSchemaCollection);
            }

            public void SetXmlSchemaCollectionBuilder<TNode>(
                Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                xmlSchemaCollection.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda binds the proxy to this builder's own member storage.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlName> GetXmlSchemaCollectionSlot()
            {
                return CreateMemberProxy(
                    this,
                    builder => ref builder.xmlSchemaCollection);
            }

            /// <summary>
            /// With an origin, the builder's flags, alias, schema and collection name go to Copy,
            /// which fills in anything left null from the origin and always keeps its parentheses.
            /// Without an origin, XmlType receives the alias, the collection name, the flags, the
            /// schema and the builder's comments but no parenthesis tokens, and a null required
            /// value becomes the builder's missing-member exception.
            /// </summary>
            protected override TSqlXmlType BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        lbracket, typeAlias, rbracket, schema, xmlSchemaCollection.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return TSqlEmit.Instance.XmlType(
                        typeAlias, xmlSchemaCollection.GetValue(), lbracket, rbracket, schema, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

#endregion

#endregion

    }
}
