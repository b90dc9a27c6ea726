/*
 * Represents a cursor attribute expression made of a name, a percent punctuator and a cursor
 * attribute keyword as a syntax-tree node. The three children are public readonly fields set only
 * by the data-carrying constructors; error nodes leave them null. Nodes come from the validating
 * constructors, from Copy and Replace through HvEmit.Instance.CreateCursorNameAttribute, from the
 * Builder, or from the Serializer, which writes and reads children in slot order. Every instance
 * constructor reads InitToken, which the static constructor copies from HvLanguageServices.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.Hv.Sql.Ast
{
    [Category("Statement", false)]
    [GrammarElement("NAMED CURSOR ATTRIBUTE")]
    public class HvCursorNameAttribute : SqlExpr, IHvAst, IAst, IVisitable<IAst>, ILocatable
    {
        /// <summary>
        /// Children in slot order; assigned once by the data-carrying constructors and null on
        /// error nodes.
        /// </summary>
        public readonly SqlName Name;
        public readonly SqlPunctuator Percent;
        public readonly HvCursorAttributeKeyword Keyword;
        public const string NodeName = "CursorNameAttribute";

        /// <summary>
        /// Copied from HvLanguageServices.InitToken by the static constructor; instance
        /// constructors read it and discard the value.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned as Serializer.Key to identify this node type to the serializer.
        /// </summary>
        private const long uniqueKey = 639276723729503422L;
        /// <summary>
        /// Filled by the Factory property on first read and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Places this node at relational and type-testing precedence.
        /// </summary>
        protected override Miberia.AnsiSql.AST.Precedence Precedence { get { return AnsiSql.AST.Precedence.RelationalAndTypeTesting; } }
        
        /// <summary>
        /// Validates before building: MemberValidation throws on a null member and otherwise
        /// returns true, so name always passes through to the unchecked constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvCursorNameAttribute(SqlName name, SqlPunctuator percent, HvCursorAttributeKeyword keyword) : this(MemberValidation(name, percent, keyword) ? name : null, percent, keyword, 0) { }

        /// <summary>
        /// Reports only the first null member in the order Name, Percent, Keyword; for example a
        /// null percent and a null keyword report Percent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name, SqlPunctuator percent, HvCursorAttributeKeyword keyword) {
            var paramName = name == null ? nameof(Name) : percent == null ? nameof(Percent) : keyword == null ? nameof(Keyword) : null;
            if (paramName != null) {
                throw new ArgumentNullException(paramName, "HvCursorNameAttribute must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor; __filler only separates its signature from the internal one. The
        /// Serializer calls it directly, so deserialized children are not null-checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvCursorNameAttribute(SqlName name, SqlPunctuator percent, HvCursorAttributeKeyword keyword, int __filler) : base(0)
        {
            // Reads the static field and throws the value away.
            _ = InitToken;
            this.Name = name;
            this.Percent = percent;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Same validation as above, then keeps the supplied source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvCursorNameAttribute(SqlName name, SqlPunctuator percent, HvCursorAttributeKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, percent, keyword) ? name : null, percent, keyword) { }

        /// <summary>
        /// Does no checks itself; the internal constructor above validates before calling it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvCursorNameAttribute(ref LocationInfo locationInfo, SqlName name, SqlPunctuator percent, HvCursorAttributeKeyword keyword) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Name = name;
            this.Percent = percent;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Error or normal node with location only; the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvCursorNameAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvCursorNameAttribute(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location with isError fixed to true; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvCursorNameAttribute(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected HvCursorNameAttribute(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.CursorNameAttribute; } }


        /// <summary>
        /// Maps child indexes in source order: 0 is Name, 1 Percent, 2 Keyword. This must agree
        /// with SlotCount and the Serializer order; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Name);
                case 1: return slot.Fill(this.Percent);
                case 2: return slot.Fill(this.Keyword);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Hides the base Factory so callers get builders typed for this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<HvCursorNameAttribute, Builder> Factory
        {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        

        /// <summary>
        /// Instantiates a copy of this HvCursorNameAttribute with the supplied changes.
        /// </summary>
        /// <param name="name">A AnsiSql.AST.SqlName value if the copy should be changed, or null to keep the original.</param>
        /// <param name="keyword">A Hv.Sql.AST.HvCursorAttributeKeyword value if the copy should be changed, or null to keep the original.</param>
        [ExcludeFromCodeCoverage]
        public HvCursorNameAttribute Copy(SqlName name = null, HvCursorAttributeKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // Percent is always reused, and a null name or keyword falls back to this node's
            // value, so Copy(keyword: k) changes only the keyword.
            var copy = HvEmit.Instance.CreateCursorNameAttribute(name ?? Name, Percent, keyword == null ? this.Keyword : keyword);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Percent also passes through the replacer, so all three children may
            // change.
            return HvEmit.Instance.CreateCursorNameAttribute(ctx.Apply(Name), ctx.Apply(Percent), ctx.Apply(this.Keyword));
        }
        
        /// <summary>
        /// Ties this node to the Hv language services singleton.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return HvLanguageServices.Instance; } }

        /// <summary>
        /// Declared explicitly, so it runs before the first instance is made or any static member
        /// is used.
        /// </summary>
        static HvCursorNameAttribute()
        {
            InitToken = HvLanguageServices.InitToken;
        }

        #region Node builders

        /// <summary>
        /// Supplies error nodes for a location or a text span, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvCursorNameAttribute, Builder> {
            protected override HvCursorNameAttribute CreateErrorNode(ref LocationInfo location) {
                return new HvCursorNameAttribute(ref location);
            }

            protected override HvCursorNameAttribute CreateErrorNode(Sequence<PlainAtom> text) {
                return new HvCursorNameAttribute(text);
            }

            public override Builder CreateBuilder(HvCursorNameAttribute node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate. WriteChildren and CreateObject must use the same
        /// order, or children are read back into the wrong casts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<HvCursorNameAttribute> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(HvCursorNameAttribute node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.Percent);
                ctx.Write(node.Keyword);
            }

            protected override HvCursorNameAttribute CreateObject(SerializerContext ctx) {
                // Reads Name, Percent and Keyword in write order and uses the unchecked
                // constructor.
                return new HvCursorNameAttribute((SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (HvCursorAttributeKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder for HvCursorNameAttribute.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<HvCursorNameAttribute> {
            #region Builder Members

            /// <summary>
            /// The name can take a value or a child builder; the keyword is a plain field without
            /// builder support. There is no Percent member, so only an origin's Percent is carried
            /// over.
            /// </summary>
            Member<SqlName> name;
            HvCursorAttributeKeyword keyword;
        
            /// <summary>
            /// Instantiates a new Builder which will create a HvCursorNameAttribute containing the supplied members.
            /// </summary>
            public Builder(HvCursorNameAttribute origin = null) : base(origin)
            {
                // Seeds both members from the origin so unchanged ones survive BuildImpl.
                if(origin != null)
                {
                    this.name.Value = origin.Name;
                    this.keyword = origin.Keyword;
                }
            }

            public override int TypeId { get { return HvConstants.CursorNameAttribute; } }

            public SqlName Name
            {
                get { return this.name.Value; }
                // Rejects null on assignment.
                set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }

            /// <summary>
            /// Returns a child builder for the name, made by the given factory and tied to the name
            /// member.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The proxy reaches the name field by reference, so writes through it land in this
                // builder.
                return CreateMemberProxy(this, builder => ref builder.name);
            }

            public HvCursorAttributeKeyword Keyword
            {
                get { return this.keyword; }
                set {
                    // Null is accepted only when an origin exists, where Copy reads a null keyword
                    // as keep the origin's. Without an origin it throws.
                    if(Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    this.keyword = value;
                    // Marks the builder modified directly, since the keyword is a plain field.
                    SetModified();
                }
            }

            #endregion

            [ExcludeFromCodeCoverage]
            protected override HvCursorNameAttribute BuildImpl()
            {
                // With an origin, Copy keeps the origin's Percent and fills any null name or
                // keyword from the origin.
                if(Origin != null) {
                    return Origin.Copy(this.name.GetValue(), this.keyword, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, HvEmit builds the node from the name and keyword with
                        // the builder's comments; an ArgumentNullException for a missing member is
                        // rethrown as the exception from GetMissingMemberException.
                        return HvEmit.Instance.CursorNameAttribute(this.name.GetValue(), this.keyword, Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }

        #endregion
    }
}
