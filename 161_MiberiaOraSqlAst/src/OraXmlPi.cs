/*
 * Defines an immutable syntax node for an XMLPI call: the keyword, an open parenthesis, a name
 * keyword, a target expression, an optional comma and value expression, and a close parenthesis.
 * The internal constructors null-check the required members and then chain to protected
 * constructors that only store fields. The serializer and the error-node paths use the protected
 * constructors, so they skip that check. GetSlot, WriteChildren and CreateObject all walk the
 * seven members in the same order. Copy, Replace and the nested Builder produce new nodes through
 * OraEmit rather than changing an existing node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Comma and ValueExpr are optional; the other five members are required whenever the node is
    /// built through an internal constructor.
    /// </summary>
    public class OraXmlPi : SqlExpr, IOraAst
    {
        public readonly OraKeyword XmlPi;
        public readonly SqlPunctuator Lpar;
        public readonly SqlKeyword Name;
        public readonly SqlExpr Target;
        public readonly Option<SqlPunctuator> Comma;
        public readonly Option<SqlExpr> ValueExpr;
        public readonly SqlPunctuator Rpar;



        public const string NodeName = "XmlPi";

        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723779852883L;

        protected override Precedence Precedence { get { return Precedence.Primary; } }

        #region Constructors

        /// <summary>
        /// Each constructor reads this field through a discard, so the static initializer that
        /// reads OraLanguageServices.InitToken has run by the time any node exists.
        /// </summary>
        private static readonly Nil InitToken = OraLanguageServices.InitToken;

        /// <summary>
        /// Validation runs inside the chained call's argument list, so a null required member
        /// throws before any field is assigned; the trailing 0 only selects the protected overload
        /// that stores the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraXmlPi(
            OraKeyword xmlPi,
            SqlPunctuator lpar,
            SqlKeyword name,
            SqlExpr target,
            Option<SqlPunctuator> comma,
            Option<SqlExpr> valueExpr,
            SqlPunctuator rpar)
            : this(MemberValidation(xmlPi, lpar, name, target, rpar) ? xmlPi : null, lpar, name, target, comma, valueExpr, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            OraKeyword xmlPi,
            SqlPunctuator lpar,
            SqlKeyword name,
            SqlExpr target,
            SqlPunctuator rpar)
        {
            // The members are checked in source order and only the first null is reported, e.g. a
            // non-null xmlPi with a null lpar gives the parameter name "Lpar"; a null keyword is
            // reported under NodeName.
            string parmName = xmlPi == null ? NodeName : lpar == null ? "Lpar" : name == null ? "Name" : target == null ? "Target" : rpar == null ? "Rpar" : null;
            if (parmName != null)
                throw new ArgumentNullException(parmName, "OraXmlPi must not contain null members.");
            // The method only returns true, so the callers' ternary always passes xmlPi through,
            // and its real effect is the throw.
            return true;
        }

        /// <summary>
        /// Stores the members without any null check; the serializer's CreateObject calls this
        /// overload directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXmlPi(
            OraKeyword xmlPi,
            SqlPunctuator lpar,
            SqlKeyword name,
            SqlExpr target,
            Option<SqlPunctuator> comma,
            Option<SqlExpr> valueExpr,
            SqlPunctuator rpar, int _hiddenParam) : base(0)
        {

            _ = InitToken;
            XmlPi = xmlPi;
            Lpar = lpar;
            Name = name;
            Target = target;
            Comma = comma;
            ValueExpr = valueExpr;
            Rpar = rpar;
        }

        /// <summary>
        /// Applies the same validation as the first internal constructor, for callers that also
        /// supply a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraXmlPi(
            OraKeyword xmlPi,
            SqlPunctuator lpar,
            SqlKeyword name,
            SqlExpr target,
            Option<SqlPunctuator> comma,
            Option<SqlExpr> valueExpr,
            SqlPunctuator rpar,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(xmlPi, lpar, name, target, rpar) ? xmlPi : null, lpar, name, target, comma, valueExpr, rpar)
        {
        }

        /// <summary>
        /// Passing false marks a regular node, whereas the error-node constructor that takes only a
        /// location passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXmlPi(
             ref LocationInfo locationInfo,
            OraKeyword xmlPi,
            SqlPunctuator lpar,
            SqlKeyword name,
            SqlExpr target,
            Option<SqlPunctuator> comma,
            Option<SqlExpr> valueExpr,
            SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            _ = InitToken;
            XmlPi = xmlPi;
            Lpar = lpar;
            Name = name;
            Target = target;
            Comma = comma;
            ValueExpr = valueExpr;
            Rpar = rpar;
        }

        /// <summary>
        /// Leaves every member null and forwards isError to the base unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraXmlPi(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
#endregion

        #region Error node constructors
#pragma warning disable CS0628
        /// <summary>
        /// These error nodes come from raw text, a location or a plain atom and hold no members;
        /// NodeFactory builds them from the first two.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraXmlPi(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraXmlPi(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraXmlPi(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
#pragma warning restore CS0628
        #endregion

        #region Compound members abstract  implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.XmlPi; } }

        /// <summary>
        /// Indexes 0 to 6 follow source order; the optional members fill through their Option, so
        /// absent ones are handled there. Any other index, including negative ones, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(XmlPi);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Name);
                case 3: return slot.Fill(Target);
                case 4: return Comma.Fill(ref slot);
                case 5: return ValueExpr.Fill(ref slot);
                case 6: return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }
        #endregion

        #region Builder implementation

        /// <summary>
        /// Created on the first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraXmlPi, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Only Target, Comma and ValueExpr can change; the keyword, parentheses and Name are
        /// reused. A null argument keeps the current member, e.g. Copy(comma: false) keeps Target
        /// and ValueExpr but passes Option.Empty as the comma, while comma: true inserts the shared
        /// Punctuator.Comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraXmlPi Copy(
            SqlExpr target = null,
            bool? comma = null,
            Option<SqlExpr>? valueExpr = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateXmlPi(
                XmlPi,
                Lpar,
                Name,
                target ?? Target,
                comma.HasValue ? (comma.Value ? Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty) : Comma,
                valueExpr.HasValue ? valueExpr.Value : ValueExpr,
                Rpar);
            // Passes the new node, together with the optional tracker token source, to TrackCopy.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the context to all seven members in slot order and rebuilds the node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateXmlPi(
                ctx.Apply(XmlPi),
                ctx.Apply(Lpar),
                ctx.Apply(Name),
                ctx.Apply(Target),
                ctx.Apply(Comma),
                ctx.Apply(ValueExpr),
                ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraXmlPi, Builder>
        {
            /// <summary>
            /// Location-based error nodes go to the protected internal constructor that passes
            /// isError as true.
            /// </summary>
            protected override OraXmlPi CreateErrorNode(ref LocationInfo location)
            {
                return new OraXmlPi(ref location);
            }
            protected override OraXmlPi CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraXmlPi(text);
            }
            public override Builder CreateBuilder(OraXmlPi node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraXmlPi>
        {
            public override long Key { get { return uniqueKey; } }
            #region Implementation
            /// <summary>
            /// The write order must match the read order in CreateObject; optional members go
            /// through Option.Serialize and come back through Option&lt;T&gt;.Read.
            /// </summary>
            protected override void WriteChildren(OraXmlPi node, SerializerContext ctx)
            {
                ctx.Write(node.XmlPi);
                ctx.Write(node.Lpar);
                ctx.Write(node.Name);
                ctx.Write(node.Target);
                node.Comma.Serialize(ctx);
                node.ValueExpr.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Uses the protected constructor with the trailing 0, so deserialization does not run
            /// MemberValidation.
            /// </summary>
            protected override OraXmlPi CreateObject(SerializerContext ctx)
            {
                return new OraXmlPi(
                    (OraKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    Option<SqlPunctuator>.Read(ctx),
                    Option<SqlExpr>.Read(ctx),
                    (SqlPunctuator)ctx.Read(), 0);
            }
            #endregion
        }

        /// <summary>
        /// Only Target, Comma and ValueExpr are editable; the remaining members come from Origin
        /// when copying, or from OraEmit.XmlPi when building a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraXmlPi>
        {
            private Member<SqlExpr> target;
            private bool? comma;
            private Member<SqlExpr> valueExpr;
            public Builder(OraXmlPi origin = null) : base(origin)
            {
                if (origin != null)
                {
                    target.Value = origin.Target;
                    // comma is left null when the origin has no comma, which Copy treats as
                    // keeping that absent comma; otherwise it becomes true.
                    if (origin.Comma.HasValue)
                        comma = origin.Comma.HasValue;
                    if (origin.ValueExpr.HasValue)
                        valueExpr.Value = origin.ValueExpr.Value;
                }
            }

            public override int TypeId { get { return OraConstants.XmlPi; } }

            public SqlExpr Target
            {
                get { return target.Value; }
                // Target rejects null, whereas the ValueExpr setter below passes null straight to
                // SetValue.
                set { target.SetValue(value ?? throw new ArgumentNullException("value", "Target value can't be null."), this); }
            }

            public TBuilder GetTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref target);
            }

            public void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                target.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetTargetSlot()
            {
                // The ref lambda lets the proxy read and write the builder's own target member in
                // place.
                return CreateMemberProxy(this, b => ref b.target);
            }

            /// <summary>
            /// Three states: null keeps the default or the origin's comma, true adds a comma and
            /// false removes it, as Copy interprets them.
            /// </summary>
            public bool? Comma
            {
                get { return comma; }
                set { comma = value; SetModified(); }
            }

            public SqlExpr ValueExpr
            {
                get { return valueExpr.Value; }
                set { valueExpr.SetValue(value, this); }
            }

            public TBuilder GetValueExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref valueExpr);
            }

            public void SetValueExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                valueExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetValueExprSlot()
            {
                return CreateMemberProxy(this, b => ref b.valueExpr);
            }

            /// <summary>
            /// For ValueExpr, a child builder set through SetValueExprBuilder takes priority over a
            /// directly assigned value. In the copy branch that result is wrapped with Option.New,
            /// so Copy always receives an explicit value member instead of keeping the origin's.
            /// </summary>
            protected override OraXmlPi BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(target.GetValue(), comma, Option.New((valueExpr.Builder as IBuilder<SqlExpr>)?.Build() ?? valueExpr.Value), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // An ArgumentNullException from OraEmit, such as one caused by a Target
                        // that was never set, is rethrown as the builder's missing-member
                        // exception.
                        return OraEmit.Instance.XmlPi(target.GetValue(), comma, (valueExpr.Builder as IBuilder<SqlExpr>)?.Build() ?? valueExpr.Value, Comments);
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
