/*
 * An immutable syntax-tree node with four children in fixed order: an opening punctuator, a
 * keyword, a literal and a closing punctuator. The internal constructors reject null children,
 * then chain to protected constructors that only assign fields. Copy, Replace and the nested
 * Builder each produce a new node through TdEmit.Instance rather than changing an existing one.
 * The Serializer writes the children in slot order and reads them back through the constructor
 * that skips null checks. Static state is limited to the lazily created factory and the InitToken
 * read that ties every constructor to the static constructor.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

using Bag = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;

namespace Miberia.T12Data.Sql.Ast
{
    [SuppressMessage("Microsoft.Style", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Required for node declaration.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleType", Justification = "Concepts fit together, and AST depends on it.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "It fits the concept.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1651:DoNotUseParameterNamesInDocumentation", Justification = "Variant of param and code in the same comment.")]
    public class TdDateCastCurlyBraces : SqlExpr, IT12DataAst ,IVisitable<Zenletia.Common.AST.IAst>
    {
        /// <summary>
        /// The four children, in source order. GetSlot, Replace and Serializer.WriteChildren all
        /// visit them in this same order. They are assigned only in constructors, and they stay
        /// null on error nodes.
        /// </summary>
        public readonly SqlPunctuator Lbrace;
        public readonly TdKeyword D;
        public readonly SqlLiteral DateLiteral;
        public readonly SqlPunctuator Rbrace;

        /// <summary>
        /// The name of this node.
        /// </summary>
        public new const string NodeName = "DateCastCurlyBraces";

        /// <summary>
        /// This field is used to force initialization order.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// This field stores the node factory of this type.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The serialization key of this node type.
        /// </summary>
        private const long uniqueKey = 639276723624005352L;

        /// <summary>
        /// This field provides precedence information
        /// </summary>
        protected override Precedence Precedence { get { return Precedence.Atomic; } }
#pragma warning disable SA1600 // Elements should be documented
        /// <summary>
        /// Entry point for nodes without a source location. Validation runs inside the
        /// chained-constructor argument, so it happens before base(0) and before any field is set.
        /// MemberValidation either returns true or throws, so the conditional always passes lbrace
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDateCastCurlyBraces(SqlPunctuator lbrace, TdKeyword d, SqlLiteral dateLiteral, SqlPunctuator rbrace)
            : this(MemberValidation(lbrace, d, dateLiteral, rbrace) ? lbrace : null, d, dateLiteral, rbrace, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lbrace, TdKeyword d, SqlLiteral dateLiteral, SqlPunctuator rbrace)
        {
            // Members are checked in declaration order and only the first null one is reported.
            // For example, with lbrace set but both d and dateLiteral null, key becomes "D", and
            // the exception names only that parameter.
            string key = lbrace == null ? "Lbrace" : d == null ? "D" : dateLiteral == null ? "DateLiteral" : rbrace == null ? "Rbrace" : null;
            if(key != null)
            {
                throw new ArgumentNullException(key, "TdDateCastCurlyBraces must not contain null members.");
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Assigns the children with no null checks. The unused int parameter only gives this
        /// constructor a signature distinct from the validating one. Serializer.CreateObject calls
        /// it, so deserialized nodes are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDateCastCurlyBraces(SqlPunctuator lbrace, TdKeyword d, SqlLiteral dateLiteral, SqlPunctuator rbrace, int __filler)
            : base(0)
        {
            var token = InitToken; // Do not remove! Needed to force static initialization.
            this.Lbrace = lbrace;
            this.D = d;
            this.DateLiteral = dateLiteral;
            this.Rbrace = rbrace;
        }

        /// <summary>
        /// Same validation as the location-free constructor, but it keeps the source location and
        /// passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDateCastCurlyBraces(SqlPunctuator lbrace, TdKeyword d, SqlLiteral dateLiteral, SqlPunctuator rbrace, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lbrace, d, dateLiteral, rbrace) ? lbrace : null, d, dateLiteral, rbrace)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDateCastCurlyBraces(ref LocationInfo locationInfo, SqlPunctuator lbrace, TdKeyword d, SqlLiteral dateLiteral, SqlPunctuator rbrace)
            : base(ref locationInfo, false)
        {
            var token = InitToken; // Do not remove! Needed to force static initialization.
            this.Lbrace = lbrace;
            this.D = d;
            this.DateLiteral = dateLiteral;
            this.Rbrace = rbrace;
        }

        [ExcludeFromCodeCoverage]
        protected TdDateCastCurlyBraces(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var token = InitToken; // Do not remove! Needed to force static initialization.
        }

        [ExcludeFromCodeCoverage]
        protected internal TdDateCastCurlyBraces(Bag text)
            : base(text)
        {
            var token = InitToken; // Do not remove! Needed to force static initialization.
        }

        /// <summary>
        /// Builds an error node: the base receives isError true and every child stays null.
        /// NodeFactory.CreateErrorNode uses this constructor and the Bag overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDateCastCurlyBraces(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var token = InitToken; // Do not remove! Needed to force static initialization.
        }

        [ExcludeFromCodeCoverage]
        protected TdDateCastCurlyBraces(PlainAtom node)
            : base(node)
        {
            var token = InitToken; // Do not remove! Needed to force static initialization.
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.DateCastCurlyBraces; } }

        /// <summary>
        /// Maps each index to a child in the order of the field declarations, so SlotCount must
        /// stay at 4 to match. For example, index 2 fills the slot with DateLiteral, while index 4
        /// or a negative index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
            case 0:
                return slot.Fill(this.Lbrace);
            case 1:
                return slot.Fill(this.D);
            case 2:
                return slot.Fill(this.DateLiteral);
            case 3:
                return slot.Fill(this.Rbrace);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// This property returns the node factory of this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdDateCastCurlyBraces, Builder> Factory
        {
            // The factory is created on first access, and that same instance is returned
            // afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public TdDateCastCurlyBraces Copy(SqlLiteral dateLiteral = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing null for dateLiteral keeps the current literal, so a call with no arguments
            // duplicates the node. Both braces and the keyword are always reused. TrackCopy then
            // records the new node against the optional tracker token source.
            var result = TdEmit.Instance.CreateDateCastCurlyBraces(Lbrace, D, dateLiteral == null ? DateLiteral : dateLiteral, Rbrace);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over each of the four children in slot order and assembles
            // a new node from the results. This node is left untouched.
            return TdEmit.Instance.CreateDateCastCurlyBraces(ctx.Apply(this.Lbrace), ctx.Apply(this.D), ctx.Apply(this.DateLiteral), ctx.Apply(this.Rbrace));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        /// <summary>
        /// Every constructor reads InitToken, and this static constructor fills that field from
        /// TdLanguageServices.InitToken. As a result, TdLanguageServices is statically initialized
        /// before any instance of this node exists.
        /// </summary>
        static TdDateCastCurlyBraces()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Factory class for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDateCastCurlyBraces, Builder>
        {
            protected override TdDateCastCurlyBraces CreateErrorNode(ref LocationInfo location)
            {
                return new TdDateCastCurlyBraces(ref location);
            }

            protected override TdDateCastCurlyBraces CreateErrorNode(Bag text)
            {
                return new TdDateCastCurlyBraces(text);
            }

            public override Builder CreateBuilder(TdDateCastCurlyBraces node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDateCastCurlyBraces>
        {
            /// <inheritdoc />
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdDateCastCurlyBraces node, SerializerContext ctx)
            {
                ctx.Write(node.Lbrace); ctx.Write(node.D); ctx.Write(node.DateLiteral); ctx.Write(node.Rbrace);
            }

            protected override TdDateCastCurlyBraces CreateObject(SerializerContext ctx)
            {
                return new TdDateCastCurlyBraces((SqlPunctuator)ctx.Read(), (TdKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleType", Justification = "Part of generated node.")]
        [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Does not make sense for a node.")]
        [SuppressMessage("Microsoft.Usage", "CA2215:DisposeMethodsShouldCallBaseClassDispose", Justification = "Does not make sense for a node.")]
        public class Builder : CompoundBuilder<TdDateCastCurlyBraces>
        {
            private SqlLiteral dateLiteral;

            /// <summary>
            /// Creates a builder with given origin.
            /// </summary>
            ///
            /// <param name="origin">Builder origin.</param>
            public Builder(TdDateCastCurlyBraces origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    // Only the literal is held by the builder. The other three children always
                    // come from the origin when building.
                    this.dateLiteral = origin.DateLiteral;
                }
            }

            /// <summary>
            /// The node's type.
            /// </summary>
            public override int TypeId
            {
                get { return TdConstants.DateCastCurlyBraces; }
            }

            public SqlLiteral DateLiteral
            {
                get { return this.dateLiteral; }
                set
                {
                    // Null is refused only when there is no origin. With an origin, a null value
                    // is accepted, and BuildImpl then passes null to Copy, which falls back to the
                    // origin's own literal.
                    if(this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "DateLiteral value can't be null.");
                    }

                    this.dateLiteral = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// Build method.
            /// </summary>
            ///
            /// <returns>Built node.</returns>
            protected override TdDateCastCurlyBraces BuildImpl()
            {
                var origin = this.Origin;
                if(origin != null)
                {
                    // With an origin, building goes through Copy. This keeps the origin's braces
                    // and keyword and links the result through CopyTrackerToken.
                    return origin.Copy(dateLiteral, CopyTrackerToken);
                }

                try
                {
                    // Only the literal and the collected comments are passed in. If a builder has
                    // no origin and its DateLiteral was never set, null reaches the emitter. Any
                    // ArgumentNullException from it is rethrown through GetMissingMemberException.
                    return TdEmit.Instance.DateCastCurlyBraces(dateLiteral, this.Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}


// AUTOGENERATED FILE; DO NOT WRITE MANUALLY!
