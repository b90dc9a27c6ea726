/*
 * Defines a syntax-tree node pairing a URI-location keyword with a literal expression. Validating
 * internal constructors check both members, then delegate to protected constructors that only
 * assign them. Further protected constructors form error nodes for NodeFactory. GetSlot orders the
 * children as Keyword then Value, and the serializer writes and reads them in that same order.
 * Copy can swap either child while keeping the other. The Builder holds a keyword field and a
 * Value member that can also carry a nested builder. BuildImpl copies the origin with those
 * overrides, or emits a new node through Db2Emit when there is no origin.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast {
    public class Db2XmlSchemaUriLocationValue : Db2XmlSchemaElement {
        public readonly Db2UriLocationKeyword Keyword;
        public readonly SqlLiteralExpr Value;
        public const string NodeName = "XmlSchemaUriLocationValue";

        /// <summary>
        /// MemberValidation throws before this can chain, so the InvalidOperationException branch
        /// is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2XmlSchemaUriLocationValue(
            Db2UriLocationKeyword keyword,
            SqlLiteralExpr value) : this(MemberValidation( keyword, value) ? keyword : throw new System.InvalidOperationException(),
            value, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( Db2UriLocationKeyword keyword, SqlLiteralExpr value) {
            // Keyword is checked first; with both null, the reported parameter is "Keyword".
            string paramName = null == keyword ? "Keyword" : (null == value ? "Value" : null);

            if (null != paramName) {
                throw new ArgumentNullException(paramName, "Db2XmlSchemaUriLocationValue must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int argument only picks this unchecked overload; the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaUriLocationValue(
            Db2UriLocationKeyword keyword,
            SqlLiteralExpr value,
            int __filler) : base(0) {
            
            this.Keyword = keyword;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal Db2XmlSchemaUriLocationValue(
            Db2UriLocationKeyword keyword,
            SqlLiteralExpr value,
            ref LocationInfo locationInfo) : this(ref locationInfo,
            MemberValidation( keyword, value) ? keyword : throw new System.InvalidOperationException(),
            value) {
        }

        /// <summary>
        /// Passes isError false, so nodes built here are treated as valid.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaUriLocationValue(ref LocationInfo locationInfo,
            Db2UriLocationKeyword keyword,
            SqlLiteralExpr value) : base(ref locationInfo, false) {

            this.Keyword = keyword;
            this.Value = value;
        }
        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaUriLocationValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal Db2XmlSchemaUriLocationValue(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error-node constructor (isError true) leaving both children unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2XmlSchemaUriLocationValue(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaUriLocationValue(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.XmlSchemaUriLocationValue; } }

        /// <summary>
        /// Slot 0 is Keyword and slot 1 is Value; indexes outside 0–1 throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if (index == 0) {
                return slot.Fill(Keyword);
            } else if (index == 1) {
                return slot.Fill(Value);
            } else {
                throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<Db2XmlSchemaUriLocationValue, Builder> Factory {
            get {
                // Created lazily and cached in the static factory field.
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// A null argument means "keep the current child", so Copy() clones and Copy(value: v)
        /// replaces only Value. A child cannot be cleared to null this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2XmlSchemaUriLocationValue Copy(
                Db2UriLocationKeyword keyword = null,
                SqlLiteralExpr value = null,
                ICopyTrackerTokenSource trackerTokenSource = null) {
            Db2XmlSchemaUriLocationValue result = Db2Emit.Instance.CreateXmlSchemaUriLocationValue(
                keyword ?? this.Keyword,
                value ?? this.Value);

            base.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Both children pass through the replacer before a new node is built.
            return Db2Emit.Instance.CreateXmlSchemaUriLocationValue(ctx.Apply(Keyword),ctx.Apply(Value));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2XmlSchemaUriLocationValue, Builder> {

            protected override Db2XmlSchemaUriLocationValue CreateErrorNode(ref LocationInfo location) {
                return new Db2XmlSchemaUriLocationValue(ref location);
            }

            protected override Db2XmlSchemaUriLocationValue CreateErrorNode(Sequence<PlainAtom> text) {
                return new Db2XmlSchemaUriLocationValue(text);
            }

            public override Db2XmlSchemaUriLocationValue.Builder CreateBuilder(Db2XmlSchemaUriLocationValue node) {
                return new Db2XmlSchemaUriLocationValue.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2XmlSchemaUriLocationValue> {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(Db2XmlSchemaUriLocationValue node, SerializerContext ctx) {
                // Keyword must be written before Value to match CreateObject's reads.
                ctx.Write(node.Keyword);
            ctx.Write(node.Value);
            }

            protected override Db2XmlSchemaUriLocationValue CreateObject(SerializerContext ctx) {
                var member0 = (Db2UriLocationKeyword)ctx.Read();
                var member1 = (SqlLiteralExpr)ctx.Read();
                // Deserialized members bypass MemberValidation through the filler constructor.
                return new Db2XmlSchemaUriLocationValue(member0, member1, 0);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]

        public class Builder : CompoundBuilder<Db2XmlSchemaUriLocationValue> {
            
			public Builder(Db2XmlSchemaUriLocationValue origin = null) : base(origin) {
                
				// Seeds the builder from the origin so the getters show the current children
				// before any edit.
				if (null != origin) {
                    this.keyword = origin.Keyword;
					// Writes the member storage directly instead of using the Value property, so
					// that setter's null check and SetValue call are skipped here.
					this.value.Value = origin.Value;
				}
			}
            public override int TypeId { get { return Db2Constants.XmlSchemaUriLocationValue; } }
            private Db2UriLocationKeyword keyword;
            public Db2UriLocationKeyword Keyword {
                get { return keyword; }
                set {
                    // Null is accepted only when an origin exists. In that case BuildImpl passes
                    // the null keyword to Copy, which falls back to the origin's Keyword.
                    if (null == this.Origin && null == value) {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    this.keyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Holds either a finished SqlLiteralExpr or a nested builder; GetValue in BuildImpl
            /// supplies the value used for the build.
            /// </summary>
            private BaseBuilder.Member<SqlLiteralExpr> value;
            public SqlLiteralExpr Value {
                get { return value.Value; }
                set {
                    // Unlike Keyword, a null Value is rejected even when an origin exists.
                    this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
                }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Passes the member by reference so the nested builder can be stored in the value
                // field.
                return this.GetBuilder(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr {
                this.value.SetBuilder(builder, this);
            }

            private static MemberAccessor<SqlLiteralExpr, Builder> valueAccessor;

            public MemberProxy<SqlLiteralExpr> GetValueSlot() {
                // The accessor lambda returns a reference to this builder's value field; it is
                // created once and shared by all builders.
                return CreateMemberProxy<Builder, SqlLiteralExpr>(this, valueAccessor ?? (valueAccessor = new MemberAccessor<SqlLiteralExpr, Builder>(member => ref member.value)));
            }

            protected override Db2XmlSchemaUriLocationValue BuildImpl() {
                if (null != Origin) {
                    // Null entries from keyword or value.GetValue() fall back to the origin's
                    // children inside Copy.
                    return Origin.Copy(keyword,value.GetValue(),CopyTrackerToken);
                }

                try {
                    // Without an origin there are no fallbacks, so both members come only from
                    // this builder.
                    return Db2Emit.Instance.XmlSchemaUriLocationValue(keyword,value.GetValue());
                }
                catch (ArgumentNullException ex) {
                    // An ArgumentNullException raised while creating the node is rethrown as the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        private const long uniqueKey = 639276723740581544;
    }
}
