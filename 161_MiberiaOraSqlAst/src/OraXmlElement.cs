/*
 * Represents an Oracle XMLELEMENT expression in the SQL syntax tree: the keyword, the parentheses,
 * a name-form keyword, the element name, an optional comma and a comma-separated content list. The
 * internal constructors check that every member except the optional comma is non-null. The
 * protected constructors, used by the serializer and subclasses, assign the members directly
 * without that check. The seven members are exposed as ordered slots and serialized in that same
 * order. Nodes are rebuilt through OraEmit by Copy, by Replace during tree transformation, or by
 * the nested Builder, which gathers changes and then either copies its origin node or emits a new
 * one.
 */
#pragma warning disable CS1591

using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{

	//*** Original grammar rule:
	//
	//	xmlelement
	//		:	Unary operator
	//		: ( XMLELEMENT
	//		  | XML_TOKEN XML_HIER ELEMENT
	//		  ) parens_l
	//		( NAME xml_alias 
	//		| EVALNAME atom ( NAME xml_alias )?
	//		) 
	//		( comma relational_expr )*
	//		parens_r
	//		;

    public class OraXmlElement : SqlExpr, IOraAst
    {
        /// <summary>
        /// MemberValidation uses this as the parameter name in the exception when the XmlElement
        /// keyword is missing.
        /// </summary>
        public const string NodeName = "XmlElement";

        /// <summary>
        /// Filled once by the static constructor from OraLanguageServices; every instance
        /// constructor reads it and discards the value.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Returned as the nested Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723779845931L;

        static OraXmlElement()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        // ---- Meta-data : IAst ---------------

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.XmlElement; } }

        /// <summary>
        /// A fixed precedence shared by every instance, whatever its contents.
        /// </summary>
        protected override Precedence Precedence { get { return (Precedence)9; } }

        // ---- Meta-data : terminals and non-terminals ----------

        public readonly OraKeyword XmlElement;

        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// The NAME or EVALNAME keyword from the grammar rule above; IsEvalName tests which one it
        /// is.
        /// </summary>
        public readonly OraXmlElementNameFormKeyword NameForm;

        /// <summary>
        /// The expression after NameForm: an alias in the NAME form, an atom in the EVALNAME form.
        /// </summary>
        public readonly SqlExpr ElementName;

        /// <summary>
        /// The comma that may follow ElementName. It is held apart from Contents, whose own
        /// separators are the SqlComma items of the sequence.
        /// </summary>
        public readonly Option<SqlPunctuator> Comma;

        public readonly Sequence<SqlExpr, SqlComma> Contents; // may be empty

        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// True only when a NameForm is present and its Kind is EvalName. An error node built
        /// without members yields false.
        /// </summary>
        public bool IsEvalName {
            get { return NameForm != null && NameForm.Kind == Keyword.EvalName; }
        }

        // ---- Meta-data : node size/slots ------

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order matches the field order, the serializer's write order and the Replace
            // argument order.
            switch (index)
            {
                case 0: return slot.Fill(XmlElement);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(NameForm);
                case 3: return slot.Fill(ElementName);
                // Option and Sequence fill the slot themselves, so an absent comma or an empty
                // list is still reported in its slot.
                case 4: return Comma.Fill(ref slot);
                case 5: return Contents.Fill(ref slot);
                case 6: return slot.Fill(Rpar);
            }
            // Any index outside 0 through 6 is rejected.
            throw new System.ArgumentException("Index out of bounds");
        }

        #region Constructors

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes
        /// xmlElement on. Because the call sits in the chained argument list, the check runs before
        /// any field is assigned. The trailing 0 selects the unvalidated overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraXmlElement(
              OraKeyword xmlElement
            , SqlPunctuator lpar
            , OraXmlElementNameFormKeyword nameForm
            , SqlExpr elementName
            , Option<SqlPunctuator> comma
            , Sequence<SqlExpr, SqlComma> contents
            , SqlPunctuator rpar
            )
            : this(
                  MemberValidation(xmlElement, lpar, nameForm, elementName, contents, rpar) ? xmlElement : null
                , lpar
                , nameForm
                , elementName
                , comma
                , contents
                , rpar
                , 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(
              OraKeyword xmlElement
            , SqlPunctuator lpar
            , OraXmlElementNameFormKeyword nameForm
            , SqlExpr elementName
            , Sequence<SqlExpr, SqlComma> contents
            , SqlPunctuator rpar
            )
        {
            // Only the first null member is reported, checked in slot order; for example, if both
            // lpar and rpar are null, the message names "Lpar". Comma is not checked because an
            // empty Option is valid.
            var missing =
                  xmlElement == null ? NodeName
                : lpar == null ? "Lpar"
                : nameForm == null ? "NameForm"
                : elementName == null ? "ElementName"
                : contents == null ? "Contents"
                : rpar == null ? "Rpar"
                : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "OraXmlElement must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns members without validation. Serializer.CreateObject uses it, so deserialized
        /// nodes are not checked for null members. The __filler argument only tells this overload
        /// apart from the validating one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraXmlElement(
              OraKeyword xmlElement
            , SqlPunctuator lpar
            , OraXmlElementNameFormKeyword nameForm
            , SqlExpr elementName
            , Option<SqlPunctuator> comma
            , Sequence<SqlExpr, SqlComma> contents
            , SqlPunctuator rpar
            , int __filler
            )
            : base(0)
        {
            _ = InitToken;
            this.XmlElement = xmlElement;
            this.Lpar = lpar;
            this.NameForm = nameForm;
            this.ElementName = elementName;
            this.Comma = comma;
            this.Contents = contents;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Same check-then-assign path as the validating constructor above, but it also passes
        /// source location information to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraXmlElement(
              OraKeyword xmlElement
            , SqlPunctuator lpar
            , OraXmlElementNameFormKeyword nameForm
            , SqlExpr elementName
            , Option<SqlPunctuator> comma
            , Sequence<SqlExpr, SqlComma> contents
            , SqlPunctuator rpar
            , ref LocationInfo locationInfo
            )
            : this(
                  ref locationInfo
                , MemberValidation(xmlElement, lpar, nameForm, elementName, contents, rpar) ? xmlElement : null
                , lpar
                , nameForm
                , elementName
                , comma
                , contents
                , rpar)
        {
        }

        /// <summary>
        /// Like the filler constructor, but it forwards location information and marks the node as
        /// not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraXmlElement(
              ref LocationInfo locationInfo
            , OraKeyword xmlElement
            , SqlPunctuator lpar
            , OraXmlElementNameFormKeyword nameForm
            , SqlExpr elementName
            , Option<SqlPunctuator> comma
            , Sequence<SqlExpr, SqlComma> contents
            , SqlPunctuator rpar
             )
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.XmlElement = xmlElement;
            this.Lpar = lpar;
            this.NameForm = nameForm;
            this.ElementName = elementName;
            this.Comma = comma;
            this.Contents = contents;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Produces a node whose members all stay null, so slot and serializer code reading it sees
        /// null members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraXmlElement(ref LocationInfo locationInfo, bool isError) // used by dangling LR tokens 
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        #endregion

        #region Old constructors

        /// <summary>
        /// Error node built from raw text, used by NodeFactory.CreateErrorNode.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraXmlElement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from a location only; the base receives isError true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraXmlElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraXmlElement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion Old constructors

        #region Node transformation support

        // ---- Serialization/deserialization : ISerializeable ---------

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraXmlElement>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject, or members would be cast
            /// to the wrong types when read back.
            /// </summary>
            protected override void WriteChildren(OraXmlElement node, SerializerContext ctx)
            {
                ctx.Write(node.XmlElement);
                ctx.Write(node.Lpar);
                ctx.Write(node.NameForm);
                ctx.Write(node.ElementName);
                node.Comma.Serialize(ctx);
                node.Contents.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads the members back in the order WriteChildren wrote them, restoring Comma and
            /// Contents through their own Read methods.
            /// </summary>
            protected override OraXmlElement CreateObject(SerializerContext ctx)
            {
                return new OraXmlElement(
                      (OraKeyword)ctx.Read()
                    , (SqlPunctuator)ctx.Read()
                    , (OraXmlElementNameFormKeyword)ctx.Read()
                    , (SqlExpr)ctx.Read()
                    , Option<SqlPunctuator>.Read(ctx)
                    , Sequence<SqlExpr, SqlComma>.Read(ctx)
                    , (SqlPunctuator)ctx.Read()
                    , 0);
            }
        }

        // ---- node factory -------------------

        static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<OraXmlElement, Builder> Factory
        {
            // The factory is created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraXmlElement, Builder>
        {
            /// <summary>
            /// Parse errors are turned into member-less nodes through the old constructors.
            /// </summary>
            protected override OraXmlElement CreateErrorNode(ref LocationInfo location)
            {
                return new OraXmlElement(ref location);
            }

            protected override OraXmlElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraXmlElement(text);
            }

            public override Builder CreateBuilder(OraXmlElement node)
            {
                return new Builder(node);
            }
        }

        // ---- Copy ---------------------------

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraXmlElement Copy(
              OraXmlElementNameFormKeyword nameForm = null
            , SqlExpr elementName = null
            , bool? comma = null
            , Sequence<SqlExpr, SqlComma> contents = null
            , ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // A null argument keeps the current member. For comma, null keeps Comma, true inserts
            // a standard comma punctuator and false removes it. For example, Copy(comma: false)
            // gives a node equal in every member except that Comma is empty. XmlElement, Lpar and
            // Rpar are always reused.
            var node = OraEmit.Instance.CreateXmlElement(
                  XmlElement
                , Lpar
                , nameForm != null ? nameForm : NameForm
                , elementName ?? ElementName
                , comma != null ? (comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty) : Comma
                , contents ?? Contents
                , Rpar);
            // Records the link between this node and the copy, using the caller's token source if
            // one is given.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through the replacer context in slot order, and OraEmit builds the
            // result.
            return OraEmit.Instance.CreateXmlElement(
                  ctx.Apply(XmlElement)
                , ctx.Apply(Lpar)
                , ctx.Apply(NameForm)
                , ctx.Apply(ElementName)
                , ctx.Apply(Comma)
                , ctx.Apply(Contents)
                , ctx.Apply(Rpar)
                );
        }

        // ---- Language services --------------

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

        #endregion Node Transformation support
        #region Builder

        /// <summary>
        /// Collects member changes; XmlElement, Lpar and Rpar are not editable and come from the
        /// origin or from OraEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraXmlElement>
        {
            private OraXmlElementNameFormKeyword nameForm;
            private BaseBuilder.Member<SqlExpr> elementName;
            private bool? comma;
            private Sequence<SqlExpr, SqlComma> contents;
            private SequenceBuilder<SqlExpr, SqlComma> contentsBuilder;

            /// <summary>
            /// When origin is given, its members are preloaded so the getters report current
            /// values. BuildImpl then copies the origin, so unset members keep their original
            /// values.
            /// </summary>
            public Builder(OraXmlElement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.nameForm = origin.NameForm;
                    this.elementName.Value = origin.ElementName;
                    // comma is set to true only if the origin has a comma. Otherwise it stays
                    // null, which Copy reads as "keep", so an origin without a comma stays without
                    // one.
                    if (origin.Comma.HasValue)
                        this.comma = origin.Comma.HasValue;
                    this.contents = origin.Contents;
                }
            }

            public override int TypeId { get { return OraConstants.XmlElement; } }

            /// <summary>
            /// Null is rejected only when there is no origin; with an origin, null means keep the
            /// origin's NameForm.
            /// </summary>
            public OraXmlElementNameFormKeyword NameForm { get { return nameForm; } set { if (this.Origin == null && value == null) throw new System.ArgumentNullException("value", "NameForm value can't be null."); nameForm = value; SetModified(); } }

            public SqlExpr ElementName { get { return elementName.Value; } set { elementName.SetValue(value ?? throw new ArgumentNullException("value", "ElementName value can't be null."), this); } }
            public TBuilder GetElementNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands out a child builder for the element name, so its edits are picked up when
                // elementName.GetValue() runs in BuildImpl.
                return GetBuilder(factory, ref elementName);
            }
            public void SetElementNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.elementName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetElementNameSlot()
            {
                // Gives indirect access to the elementName member through a ref accessor.
                return CreateMemberProxy(this, (Builder builder) => ref builder.elementName);
            }

            public bool? Comma { get { return comma; } set { comma = value; SetModified(); } }

            /// <summary>
            /// Created lazily from the current contents. Once created, its result wins over the
            /// contents field in BuildImpl.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> ContentsBuilder { get { return contentsBuilder ?? (contentsBuilder = CreateSequenceBuilder(contents)); } }
            /// <summary>
            /// Assigning a sequence drops any content builder, so the assigned value is the one
            /// that gets built.
            /// </summary>
            public Sequence<SqlExpr, SqlComma> Contents { get { return contents; } set { this.contents = value; SetModified(); contentsBuilder = null; } }

            protected override OraXmlElement BuildImpl()
            {
                // With an origin, the build is a Copy, so null builder fields keep the origin's
                // members.
                if (Origin != null)
                    return Origin.Copy(
                          nameForm
                        , elementName.GetValue()
                        , comma
                        , contentsBuilder?.Build() ?? contents
                        , CopyTrackerToken);

                // Without an origin, OraEmit creates the node together with the collected
                // comments.
                try
                {
                    return OraEmit.Instance.XmlElement(
                          nameForm
                        , elementName.GetValue()
                        , comma
                        , contentsBuilder?.Build() ?? contents
                        , Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null member reported by OraEmit is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion Builder
    }
}
