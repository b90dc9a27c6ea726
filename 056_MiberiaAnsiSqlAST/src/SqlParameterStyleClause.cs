/*
 * Models a PARAMETER STYLE clause as an AST node with three children: the PARAMETER keyword, the
 * STYLE keyword and a style keyword node. It serves as a routine characteristic, a DDL option and
 * an order-sensitive option. The internal constructors reject null children through
 * MemberValidation before the protected constructors store the readonly fields. GetSlot, the
 * serializer and Replace all visit the children in the same order, Parameter, Style, StyleKeyword.
 * Copy and the Builder can swap only the style keyword; the two leading keywords are carried over
 * from the existing node.
 */
namespace Miberia.AnsiSql.AST {
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary>
    /// An ast node representing an ParameterStyleClause
    /// </summary>
    public class SqlParameterStyleClause : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlOrderSensitiveOption {
        /// <summary>
        /// The original <c><![CDATA[PARAMETER]]></c> atom.
        /// </summary>
        public readonly SqlKeyword Parameter;

        /// <summary>
        /// The original <c><![CDATA[STYLE]]></c> atom.
        /// </summary>
        public readonly SqlKeyword Style;

        /// <summary>
        /// The original <c>styleKeyword</c> node.
        /// </summary>
        public readonly SqlStyleKeyword StyleKeyword;

        /// <summary>
        /// The AST node name
        /// </summary>
        public const string NodeName = "ParameterStyleClause";

        /// <summary>
        /// The AST node factory
        /// </summary>
        private static NodeFactory factory;

        /// <summary><see cref="ISqlAstNode.UniqueKey"/></summary>
        private const long uniqueKey = 639276723486332286;

        /// <summary>
        /// Create an ast node ParameterStyleClause
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlParameterStyleClause(SqlKeyword parameter, SqlKeyword style, SqlStyleKeyword styleKeyword)
            : this(MemberValidation(parameter, style, styleKeyword) ? parameter : null, style, styleKeyword, 0) {
        }

        /// <summary>
        /// Returns true or throws, so the check can run inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword parameter, SqlKeyword style, SqlStyleKeyword styleKeyword) {
            // Checks the children in order and reports only the first null one; with parameter set
            // and both style and styleKeyword null, the paramName is "Style".
            var message = parameter == null ? "Parameter" : style == null ? "Style" : styleKeyword == null ? "StyleKeyword" : null;
            if (message != null) {
                throw new ArgumentNullException(message, "SqlParameterStyleClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Creates an ast node ParameterStyleClause
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlParameterStyleClause(SqlKeyword parameter, SqlKeyword style, SqlStyleKeyword styleKeyword, int __filler)
            : base(0) {
            // These assignments run only after the chained validation, except through the filler
            // path used by the serializer, which skips the check.
            Parameter = parameter;
            Style = style;
            StyleKeyword = styleKeyword;
        }

        /// <summary>
        /// The location-carrying constructor applies the same validation, then stores the children
        /// through the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlParameterStyleClause(SqlKeyword parameter, SqlKeyword style, SqlStyleKeyword styleKeyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(parameter, style, styleKeyword) ? parameter : null, style, styleKeyword) {
        }

        /// <summary>
        /// This overload marks the node as not an error, unlike the location-only constructor,
        /// which passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlParameterStyleClause(ref LocationInfo locationInfo, SqlKeyword parameter, SqlKeyword style, SqlStyleKeyword styleKeyword)
            : base(ref locationInfo, false) {
            Parameter = parameter;
            Style = style;
            StyleKeyword = styleKeyword;
        }

        /// <summary>
        /// This error constructor leaves all three fields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlParameterStyleClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }

        /// <summary>
        /// Builds an error node from raw atoms, with the three children left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlParameterStyleClause(Sequence<PlainAtom> text)
            : base(text) {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlParameterStyleClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected SqlParameterStyleClause(PlainAtom node)
            : base(node) {
        }

        /// <summary><see cref="SqlAstNode.AstType"/></summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ParameterStyleClause; } }

        /// <summary>
        /// <see cref="Compound.GetSlot"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // The slot order must match SlotCount of 3 and the order the serializer writes.
            switch (index) {
                case 0: return slot.Fill(Parameter);
                case 1: return slot.Fill(Style);
                case 2: return slot.Fill(StyleKeyword);
                // Any index outside 0..2 throws, for example index 3.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// <see cref="Compound.SlotCount"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Factory for ast nodes Builders
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<SqlParameterStyleClause, Builder> Factory {
            // Created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a copy of this node replacing some of its slot.
        /// </summary>
        /// <returns>A copy of the node with modified slot.</returns>
        [ExcludeFromCodeCoverage]
        public SqlParameterStyleClause Copy(SqlStyleKeyword styleKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null styleKeyword argument keeps the current one, so Copy() with no arguments
            // reproduces all three children.
            var _0 = SqlEmit.Instance.CreateParameterStyleClause(Parameter, Style, styleKeyword ?? StyleKeyword);
            // Registers the copy with the optional tracker token source.
            TrackCopy(_0, trackerTokenSource);
            return _0;
        }

        /// <see cref="Compound.ProtoReplace"/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Unlike Copy, replacement runs the context on all three children, so any of them may
            // change.
            return SqlEmit.Instance.CreateParameterStyleClause(ctx.Apply(Parameter), ctx.Apply(Style), ctx.Apply(StyleKeyword));
        }

        /// <summary>
        /// Supplies error nodes and builders for the generic Factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlParameterStyleClause, Builder> {
            protected override SqlParameterStyleClause CreateErrorNode(ref LocationInfo location) {
                return new SqlParameterStyleClause(ref location);
            }

            protected override SqlParameterStyleClause CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlParameterStyleClause(text);
            }

            /// <summary>
            /// The node becomes the builder's Origin, which seeds the builder's style keyword from
            /// it.
            /// </summary>
            public override Builder CreateBuilder(SqlParameterStyleClause node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlParameterStyleClause> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order fixes the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlParameterStyleClause node, SerializerContext ctx) {
                ctx.Write(node.Parameter);
                ctx.Write(node.Style);
                ctx.Write(node.StyleKeyword);
            }

            protected override SqlParameterStyleClause CreateObject(SerializerContext ctx) {
                // C# evaluates arguments left to right, so the three Read calls return Parameter,
                // Style and StyleKeyword in the order written. The filler constructor skips null
                // validation.
                return new SqlParameterStyleClause((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlStyleKeyword) ctx.Read(), 0);
            }
        }


        /// <summary>
        /// Only the style keyword is editable here; the PARAMETER and STYLE keywords come from the
        /// origin or from SqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlParameterStyleClause> {
            /// <summary>
            /// Holds either a direct value or a nested builder for the style keyword.
            /// </summary>
            private BaseBuilder.Member<SqlStyleKeyword> styleKeyword;
            public Builder(SqlParameterStyleClause origin = default) : base(origin) {
                // Copying the origin's StyleKeyword makes an unedited builder reproduce that
                // value.
                if (origin != null) {
                    styleKeyword.Value = origin.StyleKeyword;
                }
            }

            public override int TypeId { get { return SqlConstants.ParameterStyleClause; } }

            /// <summary>
            /// Builder element <c>StyleKeyword</c>.
            /// </summary>
            /// <value>The current member value.</value>
            public SqlStyleKeyword StyleKeyword {
                get {
                    return this.styleKeyword.Value;
                }

                set {
                    // Null is rejected here, so clearing the member through this setter is not
                    // possible.
                    this.styleKeyword.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(this.StyleKeyword)} value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the <c>StyleKeyword</c> member builder 
            /// </summary>
            /// <returns>The member builder object.</returns>
            public TBuilder GetStyleKeywordBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlStyleKeyword where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                // The field is passed by ref so the base helper can update this builder's own
                // member state when it attaches or returns a sub-builder.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlStyleKeyword, TNode, TBuilder>(factory, ref this.styleKeyword);
            }

            /// <summary>
            /// Sets the <c>StyleKeyword</c> member builder 
            /// </summary>
            /// <param name="builder">The <c>StyleKeyword</c> member builder object.</param>
            public void SetStyleKeywordBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlStyleKeyword {
                // Installs an external builder as the source of the style keyword.
                this.styleKeyword.SetBuilder(builder, this);
            }

            /// <summary>
            /// Retrieves the member proxy object for the Member <c>StyleKeyword</c>.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlStyleKeyword> GetStyleKeywordSlot() {
                // The ref-returning lambda lets the proxy read and write this builder's
                // styleKeyword field directly.
                return CreateMemberProxy<Builder, SqlStyleKeyword>(this, builder => ref builder.styleKeyword);
            }

            protected override SqlParameterStyleClause BuildImpl() {
                // With an origin, only the style keyword can differ; if GetValue yields null, Copy
                // keeps the origin's own value.
                if (Origin != null) { return Origin.Copy(styleKeyword.GetValue(), CopyTrackerToken); }
                try {
                    // Without an origin, only the style keyword and comments are supplied to
                    // SqlEmit.
                    return SqlEmit.Instance.ParameterStyleClause(styleKeyword.GetValue(), Comments);
                } catch (ArgumentNullException ex) {
                    // An ArgumentNullException raised during creation is rethrown as the
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
