/*
 * Models a TO_DATE call as an immutable syntax-tree node with these members in order: keyword,
 * left parenthesis, the expression to convert, an optional DEFAULT clause, an optional format/NLS
 * parameter clause and right parenthesis. They are exposed as slots 0 to 5, and construction,
 * copying, replacement and serialization all keep that order. The internal constructors check the
 * four required members and then delegate to protected constructors that only store fields; the
 * serializer and the error constructors bypass that check. The nested Builder edits only the
 * expression and the two optional clauses. The keyword and parentheses come from an origin node
 * when copying, or are left to OraEmit when building a fresh node.
 */
using System;
using System.Collections.Immutable;
using System.CodeDom.Compiler;

using System.Diagnostics.CodeAnalysis;

using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast {
    #region Base Nodes

    #pragma warning disable 1591 // Ignore "Missing XML comment for publicly visible type or member"
    public class OraToDateFunction :
        SqlExpr,
        IOraAst
    {
        public const string NodeName = "ToDateFunction";

        public readonly OraKeyword To_date;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr ExprToConvert;
        /// <summary>
        /// The two optional clauses are Option values, so their absence is carried inside the
        /// Option and MemberValidation does not check them.
        /// </summary>
        public readonly Option<OraToFunctionDefault> DefaultDate;
        public readonly Option<OraToFunctionFormatNLSParam> FormatNlsparam;
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// Read by each constructor so the class's static initializer has run before an instance is
        /// built.
        /// </summary>
        private static new readonly Nil InitToken = OraLanguageServices.InitToken;
        #region OmCa1035

        /// <summary>
        /// Validates before delegating. MemberValidation has to run in the initializer because
        /// nothing may execute before this(...).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraToDateFunction(OraKeyword to_date, SqlPunctuator lpar, SqlExpr exprToConvert, Option<OraToFunctionDefault> defaultDate, Option<OraToFunctionFormatNLSParam> formatNlsparam, SqlPunctuator rpar)
            : this(MemberValidation(to_date, lpar, exprToConvert, rpar) ? to_date : null, lpar, exprToConvert, defaultDate, formatNlsparam, rpar, 0) { }

        /// <summary>
        /// Checks the required members in declaration order and names only the first null one. For
        /// example, with lpar and rpar both null, the exception names Lpar. It returns true so it
        /// can sit in the conditional that forwards to_date.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword to_date, SqlPunctuator lpar, SqlExpr exprToConvert, SqlPunctuator rpar) {
            var __pname = to_date == null ? "To_date" : 
                (lpar == null ? "Lpar" : 
                (exprToConvert == null ? "ExprToConvert" : 
                (rpar == null ? "Rpar" : 
                null)));
            if (__pname != null) {
                throw new ArgumentNullException(__pname, "OraToDateFunction must not contain null members.");
            }
            return true;
        }

        #endregion
        /// <summary>
        /// The trailing int only separates this unvalidated constructor from the internal
        /// validating one, which has the same leading parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraToDateFunction(OraKeyword to_date, SqlPunctuator lpar, SqlExpr exprToConvert, Option<OraToFunctionDefault> defaultDate, Option<OraToFunctionFormatNLSParam> formatNlsparam, SqlPunctuator rpar, int __filler)
            : base(0) {
            _ = InitToken;
            To_date = to_date;
            Lpar = lpar;
            ExprToConvert = exprToConvert;
            DefaultDate = defaultDate;
            FormatNlsparam = formatNlsparam;
            Rpar = rpar;
        }
        #region OmCa1035

        /// <summary>
        /// Location-keeping form of the validating constructor. It forwards to the protected
        /// constructor that takes locationInfo first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraToDateFunction(OraKeyword to_date, SqlPunctuator lpar, SqlExpr exprToConvert, Option<OraToFunctionDefault> defaultDate, Option<OraToFunctionFormatNLSParam> formatNlsparam, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(to_date, lpar, exprToConvert, rpar) ? to_date : null, lpar, exprToConvert, defaultDate, formatNlsparam, rpar) {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraToDateFunction(ref LocationInfo locationInfo, OraKeyword to_date, SqlPunctuator lpar, SqlExpr exprToConvert, Option<OraToFunctionDefault> defaultDate, Option<OraToFunctionFormatNLSParam> formatNlsparam, SqlPunctuator rpar)
            : base(ref locationInfo, false) {
            _ = InitToken;
            To_date = to_date;
            Lpar = lpar;
            ExprToConvert = exprToConvert;
            DefaultDate = defaultDate;
            FormatNlsparam = formatNlsparam;
            Rpar = rpar;
        }

        #endregion

        /// <summary>
        /// These constructors assign no members, so every field, including both Options, keeps its
        /// default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraToDateFunction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { _ = InitToken; }

        #region Syntax Error Ctors

        [ExcludeFromCodeCoverage]
        protected internal OraToDateFunction(Sequence<PlainAtom> text)
            : base(text) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal OraToDateFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { _ = InitToken; }
        
        [ExcludeFromCodeCoverage]
        protected OraToDateFunction(PlainAtom node)
            : base(node) { _ = InitToken; }
        
        #endregion

        #region AST Basic Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ToDateFunction; } }

        /// <summary>
        /// Slot indexes follow source order. The two Options fill their own slot through Fill, so
        /// an absent clause is handled by the Option. Indexes outside 0 to 5 throw, in step with
        /// SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(To_date);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(ExprToConvert);
                case 3: return DefaultDate.Fill(ref slot);
                case 4: return FormatNlsparam.Fill(ref slot);
                case 5: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        #endregion

        #region NodeFactory
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory :
            Factory<OraToDateFunction, Builder> {
            protected override OraToDateFunction CreateErrorNode(ref LocationInfo location) {
                return new OraToDateFunction(ref location);
            }


            protected override OraToDateFunction CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraToDateFunction(text);
            }

            public override Builder CreateBuilder(OraToDateFunction node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created and cached by the Factory getter on its first access.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public new static Factory<OraToDateFunction, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion


        /// <summary>
        /// A null exprToConvert keeps this node's expression. For the Option parameters, the
        /// nullable wrapper decides: null keeps the current clause, while any supplied Option
        /// replaces it, including one without a value. The keyword and both parentheses are always
        /// reused from this node, and TrackCopy then links original and copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraToDateFunction Copy(SqlExpr exprToConvert = null, Option<OraToFunctionDefault>? defaultDate = null, Option<OraToFunctionFormatNLSParam>? formatNlsparam = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = OraEmit.Instance.CreateToDateFunction(To_date, Lpar, exprToConvert ?? ExprToConvert, defaultDate.HasValue ? defaultDate.Value : DefaultDate, formatNlsparam.HasValue ? formatNlsparam.Value : FormatNlsparam, Rpar);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Every child, the two Options included, passes through ctx.Apply before OraEmit recreates
        /// the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateToDateFunction(ctx.Apply(To_date), ctx.Apply(Lpar), ctx.Apply(ExprToConvert), ctx.Apply(DefaultDate), ctx.Apply(FormatNlsparam), ctx.Apply(Rpar));
        }


        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723779824801L;
        
        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer :
            CompoundSerializer<OraToDateFunction> {
            public override long Key {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here must mirror the read order in CreateObject exactly. The Options
            /// write themselves through Serialize and are read back with Option&lt;T&gt;.Read.
            /// </summary>
            protected override void WriteChildren(OraToDateFunction node, SerializerContext ctx) {
                ctx.Write(node.To_date);
                ctx.Write(node.Lpar);
                ctx.Write(node.ExprToConvert);
                node.DefaultDate.Serialize(ctx);
                node.FormatNlsparam.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Uses the unvalidated protected constructor, so no null check runs on members read
            /// from the stream.
            /// </summary>
            protected override OraToDateFunction CreateObject(SerializerContext ctx) {
                return new OraToDateFunction((OraKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), Option<OraToFunctionDefault>.Read(ctx), Option<OraToFunctionFormatNLSParam>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

        protected override Precedence Precedence { get { return Precedence.Primary; } }


        [ExcludeFromCodeCoverage]
        public new class Builder :
            CompoundBuilder<OraToDateFunction> {
            /// <summary>
            /// Preloads the editable members from origin. An optional clause with no value leaves
            /// its builder member unset.
            /// </summary>
            public Builder(OraToDateFunction origin = null)
                : base(origin) {
                if (origin != null) {
                    exprToConvert.Value = origin.ExprToConvert;
                    if (origin.DefaultDate.HasValue) {
                        defaultDate.Value = origin.DefaultDate.Value;
                    }
                    if (origin.FormatNlsparam.HasValue) {
                        formatNlsparam.Value = origin.FormatNlsparam.Value;
                    }
                }
            }

            public override int TypeId {
                get { return OraConstants.ToDateFunction; }
            }

            /// <summary>
            /// A builder member can hold either a finished node or a nested builder. BuildImpl
            /// prefers the nested builder's output for the optional clauses when one is set.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> exprToConvert;
            public SqlExpr ExprToConvert {
                get { return exprToConvert.Value; }  
                set {
                    // Null is rejected because the expression is required. The optional setters
                    // below accept null.
                    exprToConvert.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ExprToConvert value can't be null."), this);
                }
            }
            public TBuilder GetExprToConvertBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref exprToConvert);
            }

            public void SetExprToConvertBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
                exprToConvert.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy reach this builder's field by reference
            /// instead of a copy of its value.
            /// </summary>
            public MemberProxy<SqlExpr> GetExprToConvertSlot() {
                return CreateMemberProxy(this, builder => ref builder.exprToConvert);
            }

            private BaseBuilder.Member<OraToFunctionDefault> defaultDate;
            public OraToFunctionDefault DefaultDate {
                get { return defaultDate.Value; }  
                set {
                    defaultDate.SetValue(value, this);
                }
            }
            public TBuilder GetDefaultDateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraToFunctionDefault where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref defaultDate);
            }

            public void SetDefaultDateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraToFunctionDefault {
                defaultDate.SetBuilder(builder, this);
            }

            /// <summary>
            /// Same proxy mechanism as GetExprToConvertSlot, bound to the DEFAULT clause member.
            /// </summary>
            public MemberProxy<OraToFunctionDefault> GetDefaultDateSlot() {
                return CreateMemberProxy(this, builder => ref builder.defaultDate);
            }

            private BaseBuilder.Member<OraToFunctionFormatNLSParam> formatNlsparam;
            public OraToFunctionFormatNLSParam FormatNlsparam {
                get { return formatNlsparam.Value; }  
                set {
                    formatNlsparam.SetValue(value, this);
                }
            }
            public TBuilder GetFormatNlsparamBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraToFunctionFormatNLSParam where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref formatNlsparam);
            }

            public void SetFormatNlsparamBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraToFunctionFormatNLSParam {
                formatNlsparam.SetBuilder(builder, this);
            }

            /// <summary>
            /// Same proxy mechanism, bound to the format/NLS parameter member.
            /// </summary>
            public MemberProxy<OraToFunctionFormatNLSParam> GetFormatNlsparamSlot() {
                return CreateMemberProxy(this, builder => ref builder.formatNlsparam);
            }


            /// <summary>
            /// With an origin, the edited members go to Copy, with the optional clauses wrapped in
            /// Option.New, so the keyword and parentheses come from the origin. A nested builder's
            /// result takes precedence over a stored value. Without an origin,
            /// OraEmit.ToDateFunction builds the node with the builder's comments, and any
            /// ArgumentNullException it throws becomes the builder's missing-member exception.
            /// </summary>
            protected override OraToDateFunction BuildImpl() {
                if (Origin != null) { return Origin.Copy(exprToConvert.GetValue(), Option.New(defaultDate.Builder?.Build() ?? defaultDate.Value), Option.New(formatNlsparam.Builder?.Build() ?? formatNlsparam.Value), CopyTrackerToken); }
                try {
                    return OraEmit.Instance.ToDateFunction(exprToConvert.GetValue(), defaultDate.Builder?.Build() ?? defaultDate.Value, formatNlsparam.Builder?.Build() ?? formatNlsparam.Value, Comments);

                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
    #endregion
}
