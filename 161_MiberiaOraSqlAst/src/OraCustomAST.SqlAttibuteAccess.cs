/*
 * Defines a syntax-tree node for a name, a percent punctuator and a keyword, such as a name
 * followed by %TYPE. The public-facing constructors check that all three members are non-null and
 * then chain to protected constructors that only assign fields. The error-node constructors leave
 * the members unset. GetSlot, the serializer and Replace all visit the children in the same order:
 * Name, Percent, Keyword. The nested Builder edits Name and Keyword and then builds either by
 * copying its origin node or by creating a fresh node through OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;

    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;

    using System.Diagnostics.CodeAnalysis;
    using Miberia.Assessment.AssessmentMode.Model;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;

    [Category("Statement", true, false)]
    [GrammarElement("EXPLICIT CURSOR DECLARATION", true, false)]
    public class OraPlTypeAttributeAccess : SqlTypeAttribute, IDynamicGrammarElement, ISqlReferencedElement, ISqlPartiallyReferencedElement
    {
        public readonly SqlName Name;
        public readonly SqlPunctuator Percent;
        public readonly OraRowTypeTypeKeyword Keyword;
        public const string NodeName = "PlTypeAttributeAccess";
        private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723780495562L;

        /// <summary>
        /// The result depends only on the keyword text, upper-cased with the invariant culture;
        /// keyword text "rowtype" gives "%ROWTYPE ATTRIBUTE".
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            return "%" + Keyword.Text.ToUpperInvariant() + " ATTRIBUTE";
        }
        /// <summary>
        /// Joins the simple-format name, the punctuator text and the keyword text without changing
        /// case; a simple name emp with keyword text TYPE gives "emp%TYPE".
        /// </summary>
        public override string GetTypeName()
        {
            return Name.GetName(NameFormat.Simple) + Percent.Text + Keyword.Text;
        }

        public ISqlName GetName()
        {
            return this.Name;
        }
        /// <summary>
        /// When the keyword matches RowTypeType.Type, the left part of a qualified name is returned
        /// instead of the whole name. If the name is not an ISqlQualifiedName, the cast gives null
        /// and the conditional access returns null.
        /// </summary>
        public ISqlName GetPartialName()
        {
            // Compares against the string form of RowTypeType.Type, ignoring case, so "type",
            // "TYPE" and "Type" all match.
            if (this.Keyword.Text.Equals(RowTypeType.Type.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                var name= this.Name as ISqlQualifiedName;
                return name?.GetLeftPart();
            }
            return this.Name;
        }

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so null members are rejected
        /// before the base constructor runs. It either throws or returns true, so the conditional
        /// always passes name through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlTypeAttributeAccess(SqlName name, SqlPunctuator percent, OraRowTypeTypeKeyword keyword)
            : this(MemberValidation(name, percent, keyword) ? name : null, percent, keyword, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name, SqlPunctuator percent, OraRowTypeTypeKeyword keyword)
        {
            // Only the first null member is reported, checked in the order Name, Percent, Keyword;
            // if both Percent and Keyword are null, the exception names "Percent".
            string missingMember = name is null ? "Name" : percent is null ? "Percent" : keyword is null ? "Keyword" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "OraPlTypeAttributeAccess must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one. This
        /// overload does no null checks, and the serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlTypeAttributeAccess(SqlName name, SqlPunctuator percent, OraRowTypeTypeKeyword keyword, int __filler)
            : base(0)
        {
            _ = InitToken;
            Name = name;
            Percent = percent;
            Keyword = keyword;
        }

        /// <summary>
        /// Same validation as the plain internal constructor, but it also passes a source location,
        /// by reference, to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlTypeAttributeAccess(SqlName name, SqlPunctuator percent, OraRowTypeTypeKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, percent, keyword) ? name : null, percent, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlTypeAttributeAccess(ref LocationInfo locationInfo, SqlName name, SqlPunctuator percent, OraRowTypeTypeKeyword keyword)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Name = name;
            Percent = percent;
            Keyword = keyword;
        }

        /// <summary>
        /// Error-node constructors assign none of the three members, so Name, Percent and Keyword
        /// stay null on these nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlTypeAttributeAccess(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlTypeAttributeAccess(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes isError true to the base; NodeFactory uses this overload to make error nodes from
        /// a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlTypeAttributeAccess(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlTypeAttributeAccess(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.PlTypeAttributeAccess;
            }
        }

        /// <summary>
        /// Index 0 to 2 matches SlotCount 3. Name is filled as a compound child and the two tokens
        /// as atoms; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((ICompound)Name);
                case 1:
                    return slot.Fill((Atom)Percent);
                case 2:
                    return slot.Fill((Atom)Keyword);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlTypeAttributeAccess, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current Name or Keyword, and Percent is always reused. The new
        /// node is then registered through TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlTypeAttributeAccess Copy(SqlName name = null, OraRowTypeTypeKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraPlTypeAttributeAccess copy = OraEmit.Instance.CreatePlTypeAttributeAccess(name ?? Name, Percent, keyword is null ? Keyword : keyword);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs every child through the replacer context and builds a new node from the results,
        /// keeping the slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlTypeAttributeAccess(ctx.Apply<SqlName>(Name), ctx.Apply<SqlPunctuator>(Percent), ctx.Apply<OraRowTypeTypeKeyword>(Keyword));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }

        static OraPlTypeAttributeAccess()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// Builds error nodes from a location or from raw text, and builds editors from existing
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlTypeAttributeAccess, Builder>
        {
            protected override OraPlTypeAttributeAccess CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlTypeAttributeAccess(ref location);
            }

            protected override OraPlTypeAttributeAccess CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlTypeAttributeAccess(text);
            }

            public override Builder CreateBuilder(OraPlTypeAttributeAccess node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate. Key ties serialized data to this node type, and
        /// WriteChildren and CreateObject must keep the same child order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPlTypeAttributeAccess>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraPlTypeAttributeAccess node, SerializerContext ctx)
            {
                ctx.Write<SqlName>(node.Name);
                ctx.Write<SqlPunctuator>(node.Percent);
                ctx.Write<OraRowTypeTypeKeyword>(node.Keyword);
            }

            protected override OraPlTypeAttributeAccess CreateObject(SerializerContext ctx)
            {
                // Reads the three children in the order they were written and uses the
                // non-validating constructor.
                return new OraPlTypeAttributeAccess((SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (OraRowTypeTypeKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Name is held as a builder member that can hold either a value or a nested builder;
        /// Keyword is a plain field. Percent cannot be set here: copies reuse the origin's Percent,
        /// and fresh builds receive only name, keyword and comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlTypeAttributeAccess>
        {
            private BaseBuilder.Member<SqlName> name;
            private OraRowTypeTypeKeyword keyword;

            public Builder(OraPlTypeAttributeAccess origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    name.Value = origin.Name;
                    keyword = origin.Keyword;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.PlTypeAttributeAccess;
                }
            }

            public SqlName Name
            {
                get
                {
                    return name.Value;
                }
                set
                {
                    // Null is rejected at once, so Name can only become null if no value was ever
                    // given.
                    name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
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

            public OraRowTypeTypeKeyword Keyword
            {
                get
                {
                    return keyword;
                }
                set
                {
                    // Null is accepted only when the builder has an origin. In that case BuildImpl
                    // passes null to Copy, which keeps the origin's Keyword. Without an origin,
                    // null throws here.
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    keyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the node is copied and the copy is tracked with CopyTrackerToken.
            /// Without one, it is emitted from scratch together with the collected comments. An
            /// ArgumentNullException from the emitter is converted by GetMissingMemberException.
            /// </summary>
            protected override OraPlTypeAttributeAccess BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(name.GetValue(), keyword, CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.PlTypeAttributeAccess(name.GetValue(), keyword, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
