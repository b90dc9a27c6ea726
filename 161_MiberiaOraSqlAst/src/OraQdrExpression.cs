/*
 * Models a parenthesized qualify form as an immutable syntax node with six children: the Qualify
 * keyword, an opening parenthesis, a calculated measure expression, a comma, an OraQualifier and a
 * closing parenthesis. The internal constructors reject null children. The protected constructors,
 * the error-node factory and the serializer build nodes without that check. GetSlot, Replace and
 * the serializer all walk the children in the same source order. Copy and the nested Builder can
 * swap only the expression and the qualifier, so the four tokens always come from the existing
 * node or from OraEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;


using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// A cal_match_rset qualifier expression component.
    /// </summary>
    public class OraQdrExpression : SqlExpr, IOraAst
    {
        #region Fields
        public const string NodeName = "QdrExpression";
        
        /// <summary>
        /// Set from OraLanguageServices.InitToken by the static constructor. Each instance
        /// constructor reads it, which makes sure that static initialization has run before any
        /// node exists.
        /// </summary>
        private static readonly Nil InitToken;
        
        /// <summary>
        /// Cached factory instance, created the first time the Factory property is read.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned as the Serializer's Key, tying serialized data to this node type. Changing it
        /// would stop this serializer from matching data written with the old key.
        /// </summary>
        private const long uniqueKey = 639276723780078127L;
        
        /// <summary>
        /// Field accessor for the Qualify member of this node.
        /// </summary>
        public readonly OraKeyword Qualify;
        
        /// <summary>
        /// Field accessor for the Lpar member of this node.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        
        /// <summary>
        /// Field accessor for the CalcMeasExpr member of this node.
        /// </summary>
        public readonly SqlExpr CalcMeasExpr;
        
        /// <summary>
        /// Field accessor for the Comma member of this node.
        /// </summary>
        public readonly SqlPunctuator Comma;
        
        /// <summary>
        /// Field accessor for the Qualifier member of this node.
        /// </summary>
        public readonly OraQualifier Qualifier;
        
        /// <summary>
        /// Field accessor for the Rpar member of this node.
        /// </summary>
        public readonly SqlPunctuator Rpar;
        #endregion
        
        #region Constructors
        static OraQdrExpression()
        {
            InitToken = OraLanguageServices.InitToken;
        }
        
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// the base constructor is reached. It either throws or returns true, so qualify is always
        /// passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraQdrExpression(OraKeyword qualify, SqlPunctuator lpar, SqlExpr calcMeasExpr, SqlPunctuator comma, OraQualifier qualifier, SqlPunctuator rpar)
            : this(MemberValidation(qualify, lpar, calcMeasExpr, comma, qualifier, rpar) ? qualify : null, lpar, calcMeasExpr, comma, qualifier, rpar, 0)
        {
        }
        
        /// <summary>
        /// Checks children in declaration order and names only the first null one. For example, if
        /// lpar and comma are both null, the exception names Lpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword qualify, SqlPunctuator lpar, SqlExpr calcMeasExpr, SqlPunctuator comma, OraQualifier qualifier, SqlPunctuator rpar)
        {
            string member =
                qualify == null ? "Qualify" :
                lpar == null ? "Lpar" :
                calcMeasExpr == null ? "CalcMeasExpr" :
                comma == null ? "Comma" :
                qualifier == null ? "Qualifier" :
                rpar == null ? "Rpar" : null;
            if (member != null)
            {
                throw new ArgumentNullException(member, "OraQdrExpression must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Unchecked constructor. The unused int parameter only separates its signature from the
        /// validating overload. The serializer calls this one, so deserialized nodes are not
        /// null-checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraQdrExpression(OraKeyword qualify, SqlPunctuator lpar, SqlExpr calcMeasExpr, SqlPunctuator comma, OraQualifier qualifier, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Qualify = qualify;
            this.Lpar = lpar;
            this.CalcMeasExpr = calcMeasExpr;
            this.Comma = comma;
            this.Qualifier = qualifier;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Runs the same null check as the first constructor, then passes the source location to
        /// the base with false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraQdrExpression(OraKeyword qualify, SqlPunctuator lpar, SqlExpr calcMeasExpr, SqlPunctuator comma, OraQualifier qualifier, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(qualify, lpar, calcMeasExpr, comma, qualifier, rpar) ? qualify : null, lpar, calcMeasExpr, comma, qualifier, rpar)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraQdrExpression(ref LocationInfo locationInfo, OraKeyword qualify, SqlPunctuator lpar, SqlExpr calcMeasExpr, SqlPunctuator comma, OraQualifier qualifier, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Qualify = qualify;
            this.Lpar = lpar;
            this.CalcMeasExpr = calcMeasExpr;
            this.Comma = comma;
            this.Qualifier = qualifier;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Builds a node with a location and the given error flag, but leaves all six children
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraQdrExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Used by NodeFactory to make an error node from raw text. All six children stay null, so
        /// code reading this node's members must expect null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraQdrExpression(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Error node at a location. It passes true as the error flag and sets no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraQdrExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Wraps a single PlainAtom and leaves every child null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraQdrExpression(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion
        
        #region Nodes/Tokens Overrides
        
        /// <summary>
        /// Reports Precedence.Primary. The construct is delimited by its own Lpar and Rpar tokens.
        /// </summary>
        protected override Precedence Precedence
        {
            get
            {
                return Precedence.Primary;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.QdrExpression;
            }
        }
        
        /// <summary>
        /// Maps slot indices to children in source order: 0 is Qualify, 1 Lpar, 2 CalcMeasExpr, 3
        /// Comma, 4 Qualifier and 5 Rpar. Any other index, including a negative one, throws
        /// ArgumentException, so this must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Qualify);
                case 1:
                    return slot.Fill(Lpar);
                case 2:
                    return slot.Fill(CalcMeasExpr);
                case 3:
                    return slot.Fill(Comma);
                case 4:
                    return slot.Fill(Qualifier);
                case 5:
                    return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must equal the number of indices GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }
        #endregion
        
        #region Factory
        /// <summary>
        /// Created on first read and reused on every later read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraQdrExpression, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Supplies error nodes through the constructors that leave children null. It also supplies
        /// builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraQdrExpression, Builder>
        {
            protected override OraQdrExpression CreateErrorNode(ref LocationInfo location)
            {
                return new OraQdrExpression(ref location);
            }
            
            protected override OraQdrExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraQdrExpression(text);
            }
            
            public override Builder CreateBuilder(OraQdrExpression node)
            {
                return new Builder(node);
            }
        }
        #endregion
        
        #region Incremental
        
        /// <summary>
        /// Only the expression and the qualifier can be replaced. A null argument keeps the current
        /// child, and the four tokens are always reused. For example, Copy(qualifier: q) gives a
        /// node with this CalcMeasExpr and q. The new node goes through OraEmit and is then handed
        /// to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraQdrExpression Copy(SqlExpr calcMeasExpr = null, OraQualifier qualifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateQdrExpression((Qualify), (Lpar), (calcMeasExpr ?? (CalcMeasExpr)), (Comma), (qualifier ?? (Qualifier)), (Rpar));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Rebuilds the node through OraEmit, passing every child, tokens included, through the
        /// replacer context in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateQdrExpression(ctx.Apply(Qualify), ctx.Apply(Lpar), ctx.Apply(CalcMeasExpr), ctx.Apply(Comma), ctx.Apply(Qualifier), ctx.Apply(Rpar));
        }
        #endregion
        
        #region Serializer
        /// <summary>
        /// Marked with a MEF Export as an ISerializerDelegate, so composition can find it without
        /// manual registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraQdrExpression>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the six children in slot order. CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(OraQdrExpression node, SerializerContext ctx)
            {
                ctx.Write(node.Qualify);
                ctx.Write(node.Lpar);
                ctx.Write(node.CalcMeasExpr);
                ctx.Write(node.Comma);
                ctx.Write(node.Qualifier);
                ctx.Write(node.Rpar);
            }
            
            /// <summary>
            /// Reads the children in the order WriteChildren wrote them and casts each one, so a
            /// stream with a different order fails at a cast. It uses the unchecked constructor, so
            /// null children are not rejected here.
            /// </summary>
            protected override OraQdrExpression CreateObject(SerializerContext ctx)
            {
                return new OraQdrExpression((OraKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), (OraQualifier)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        #endregion
        
        #region FluentBuilder
        
        /// <summary>
        /// Mutable builder for the two replaceable children. The tokens are not exposed and come
        /// from OraEmit or from the origin node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraQdrExpression>
        {
            private Member<SqlExpr> calcMeasExpr;
            
            private Member<OraQualifier> qualifier;
            
            /// <summary>
            /// With an origin, starts from its expression and qualifier. BuildImpl then copies the
            /// origin instead of emitting a fresh node.
            /// </summary>
            public Builder(OraQdrExpression origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.calcMeasExpr.Value = origin.CalcMeasExpr;
                    this.qualifier.Value = origin.Qualifier;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return OraConstants.QdrExpression;
                }
            }
            
            #region CalcMeasExpr
            
            /// <summary>
            /// Gets or sets the CalcMeasExpr node.
            /// </summary>
            /// <value>
            /// A <see cref="SqlExpr"/> instance with the CalcMeasExpr of this node.
            /// </value>
            public SqlExpr CalcMeasExpr
            {
                get
                {
                    return this.calcMeasExpr.Value;
                }
                set
                {
                    // Null is rejected when the property is assigned, not later at build time.
                    this.calcMeasExpr.SetValue(value ?? throw new ArgumentNullException("value", "CalcMeasExpr value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a nested builder for CalcMeasExpr, made through the given factory and tied
            /// to this member's field via GetBuilder.
            /// </summary>
            public TBuilder GetCalcMeasExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.calcMeasExpr);
            }
            
            /// <summary>
            /// Lets a child builder supply CalcMeasExpr in place of a finished node.
            /// </summary>
            public void SetCalcMeasExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.calcMeasExpr.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The ref-returning lambda lets the proxy work on this builder's own calcMeasExpr
            /// field rather than on a copy of it.
            /// </summary>
            public MemberProxy<SqlExpr> GetCalcMeasExprSlot()
            {
                return CreateMemberProxy(this, _ => ref _.calcMeasExpr);
            }
            #endregion
            
            #region Qualifier
            
            /// <summary>
            /// Gets or sets the Qualifier node.
            /// </summary>
            /// <value>
            /// A <see cref="OraQualifier"/> instance with the Qualifier of this node.
            /// </value>
            public OraQualifier Qualifier
            {
                get
                {
                    return this.qualifier.Value;
                }
                set
                {
                    this.qualifier.SetValue(value ?? throw new ArgumentNullException("value", "Qualifier value can't be null."), this);
                }
            }
            public TBuilder GetQualifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraQualifier
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.qualifier);
            }
            
            public void SetQualifierBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraQualifier
            {
                this.qualifier.SetBuilder(builder, this);
            }
            
            public MemberProxy<OraQualifier> GetQualifierSlot()
            {
                return CreateMemberProxy(this, _ => ref _.qualifier);
            }
            #endregion
            #region BuildImpl
            /// <summary>
            /// With an origin, Copy keeps the origin's child wherever GetValue yields null. Without
            /// one, OraEmit builds the node with fresh tokens and the collected Comments. An
            /// ArgumentNullException for a missing member is turned into the builder's
            /// missing-member exception.
            /// </summary>
            protected override OraQdrExpression BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(calcMeasExpr.GetValue(), qualifier.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.QdrExpression(calcMeasExpr.GetValue(), qualifier.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
        #endregion
    }
}
