/*
 * Holds the share-of expression AST node: five immutable children (keyword, opening parenthesis,
 * measure expression, share clause, closing parenthesis) exposed through numbered slots, plus the
 * code to create, copy, rewrite, serialize and build it. Internal constructors null-check every
 * child through MemberValidation before the protected constructors store them, while the
 * serializer goes straight to the unchecked constructor. Copy, Replace and the Builder all produce
 * new nodes through OraEmit rather than changing this one. The Builder exposes only the measure
 * expression and share clause, and leaves the keyword and punctuation to the emitter or the origin
 * node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents the 'ShareOfExpression' node type.
    /// </summary>
    [AdtNode("Miberia.Ora.Sql.AST.OraShareOfExpression", EmitCategory = NodeCategory.Compound)]
    public partial class OraShareOfExpression : SqlExpr, IOraAst
    {
        /// <summary>
        /// The name of the 'ShareOfExpression' AST node type.
        /// </summary>
        public const string NodeName = "ShareOfExpression";

        /// <summary>
        /// Validation runs inside the constructor initializer: MemberValidation either throws or
        /// returns true, so the ternary forwards share_of unchanged and no field is assigned before
        /// the check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        internal OraShareOfExpression(OraKeyword share_of, SqlPunctuator lpar, SqlExpr calMeasExpr, OraShareClause shareClause, SqlPunctuator rpar)
            : this(MemberValidation(share_of, lpar, calMeasExpr, shareClause, rpar) ? share_of : null, lpar, calMeasExpr, shareClause, rpar, 0)
        {
        }

        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword share_of, SqlPunctuator lpar, SqlExpr calMeasExpr, OraShareClause shareClause, SqlPunctuator rpar)
        {
            // Picks the first null argument in slot order; for example, if both lpar and rpar are
            // null the exception names Lpar only.
            var argumentName = share_of is null? "Share_of"
                : lpar is null? "Lpar"
                : calMeasExpr is null? "CalMeasExpr"
                : shareClause is null? "ShareClause"
                : rpar is null? "Rpar"
                : null;
            if (argumentName != null)
            {
                throw new ArgumentNullException(argumentName, "OraShareOfExpression must not contain null members.");
            }
            // Returns true only so the call can sit inside the constructor-initializer ternary; no
            // false result is ever produced.
            return true;
        }
    
        /// <summary>
        /// Stores the children with no null check; the int parameter only separates this overload
        /// from the validating one with the same five children, and the serializer calls it
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        protected OraShareOfExpression(OraKeyword share_of, SqlPunctuator lpar, SqlExpr calMeasExpr, OraShareClause shareClause, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            // Discarded read of the static InitToken; each constructor here does the same, so
            // every construction path touches the value the static constructor copies from
            // OraLanguageServices.
            _ = InitToken;
            
            this.Share_of = share_of;
            this.Lpar = lpar;
            this.CalMeasExpr = calMeasExpr;
            this.ShareClause = shareClause;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the overload above, but the node also receives source location
        /// information by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        internal OraShareOfExpression(OraKeyword share_of, SqlPunctuator lpar, SqlExpr calMeasExpr, OraShareClause shareClause, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(share_of, lpar, calMeasExpr, shareClause, rpar) ? share_of : null, lpar, calMeasExpr, shareClause, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        protected OraShareOfExpression(ref LocationInfo locationInfo, OraKeyword share_of, SqlPunctuator lpar, SqlExpr calMeasExpr, OraShareClause shareClause, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            
            this.Share_of = share_of;
            this.Lpar = lpar;
            this.CalMeasExpr = calMeasExpr;
            this.ShareClause = shareClause;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Creates a node with no children set; the isError flag is passed to the base unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        protected OraShareOfExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
            
        }

        /// <summary>
        /// This constructor and the location-only one below are what NodeFactory.CreateErrorNode
        /// calls, leaving all five child fields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        protected internal OraShareOfExpression(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
            
        }

        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        protected internal OraShareOfExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
            
        }

        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        protected OraShareOfExpression(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
            
        }

        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        protected override int AstType => OraConstants.ShareOfExpression;
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow the MemberOrder numbering, so index 2 yields CalMeasExpr;
            // indices outside 0 to 4 (SlotCount is 5) throw ArgumentException.
            switch(index)
            {
                case 0: return slot.Fill(Share_of);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(CalMeasExpr);
                case 3: return slot.Fill(ShareClause);
                case 4: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        protected override int SlotCount => 5;
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        /// <summary>
        /// Gets a node factory for the 'ShareOfExpression' Ask node type.
        /// </summary>
        public static Factory<OraShareOfExpression, Builder> Factory
        {
            // Creates the NodeFactory on first access and returns the cached instance afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// Creates a copy of this 'ShareOfExpression' node, 
        /// replacing the given property values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        public OraShareOfExpression Copy(
            SqlExpr calMeasExpr = default,
            OraShareClause shareClause = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument, including the default, keeps this node's current child, so Copy can
            // swap the measure expression or share clause but never clear one; the keyword and
            // both parentheses are always carried over.
            var copy = OraEmit.Instance.CreateShareOfExpression(Share_of, Lpar, calMeasExpr ?? CalMeasExpr, shareClause ?? ShareClause, Rpar);
            // Passes the new node and the optional token source to TrackCopy before returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        protected override Compound Replace(ReplacerContext ctx) 
        {
            // Unlike Copy, every one of the five children goes through ctx.Apply, keyword and
            // parentheses included, and the result is built afresh by OraEmit.
            return OraEmit.Instance.CreateShareOfExpression(ctx.Apply(Share_of), ctx.Apply(Lpar), ctx.Apply(CalMeasExpr), ctx.Apply(ShareClause), ctx.Apply(Rpar));
        }

        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraShareOfExpression, Builder>
        {
            protected override OraShareOfExpression CreateErrorNode(ref LocationInfo location)
            {
                return new OraShareOfExpression(ref location);
            }

            protected override OraShareOfExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraShareOfExpression(text);
            }
            
            public override Builder CreateBuilder(OraShareOfExpression node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        internal class Serializer : CompoundSerializer<OraShareOfExpression>
        {
            /// <summary>
            /// Key reported to the serialization framework, taken from uniqueKey below.
            /// </summary>
            public override long Key => uniqueKey;
            protected override void WriteChildren(OraShareOfExpression node, SerializerContext ctx)
            {
                // Write order must match the five ctx.Read calls in CreateObject, which cast each
                // value back to the child type expected at that position.
                ctx.Write(node.Share_of);
                ctx.Write(node.Lpar);
                ctx.Write(node.CalMeasExpr);
                ctx.Write(node.ShareClause);
                ctx.Write(node.Rpar);
            }
            
            protected override OraShareOfExpression CreateObject(SerializerContext ctx)
            {
                // Rebuilds through the unchecked constructor, so MemberValidation is not applied
                // to deserialized children.
                return new OraShareOfExpression((OraKeyword) ctx.Read(), (SqlPunctuator) ctx.Read(), (SqlExpr) ctx.Read(), (OraShareClause) ctx.Read(), (SqlPunctuator) ctx.Read(), 0);
            }
        }
        
        private const long uniqueKey = 639276723780135870L;
        
        // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
        private static readonly Nil InitToken;
        /// <summary>
        /// As an explicit static constructor it runs before the first instance is created or static
        /// member used, so InitToken is set before any constructor reads it.
        /// </summary>
        static OraShareOfExpression()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Represents the builder of the 'ShareOfExpression' node type
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraShareOfExpression>
        {
            // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
            public Builder(OraShareOfExpression origin = null) : base(origin)
            {
                // Only the two editable children are copied in; the builder keeps no keyword or
                // parenthesis members of its own.
                if (origin != null)
                {
                    
                    calMeasExpr.Value = origin.CalMeasExpr;
                    shareClause.Value = origin.ShareClause;
                    
                }
            }
            // Database = "Oracle" ; Element = "share_of_expression" ; Version = "21.0"
            public override int TypeId => OraConstants.ShareOfExpression;

            private Member<SqlExpr> calMeasExpr;
            
            public SqlExpr CalMeasExpr 
            { 
                get { return calMeasExpr.Value; }
                // Null is rejected here, so through the property a member can only be replaced,
                // not reset.
                set { this.calMeasExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(CalMeasExpr)} value can't be null."), this); }
            }
            
            public TBuilder GetCalMeasExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member field by reference so GetBuilder can attach a child builder
                // for the measure expression to this builder's own storage.
                return ((IBaseBuilder) this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.calMeasExpr);
            }

            public void SetCalMeasExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.calMeasExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetCalMeasExprSlot()
            {
                // The lambda returns a reference to the builder's calMeasExpr field rather than
                // its value, so reads and writes through the proxy land on the builder itself.
                return CreateMemberProxy(this, (builder) => {
                                                   ref var calMeasExpr = ref builder.calMeasExpr;
                                                   return ref calMeasExpr;
                                               });
            }
            
            private Member<OraShareClause> shareClause;
            
            public OraShareClause ShareClause 
            { 
                get { return shareClause.Value; }
                set { this.shareClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ShareClause)} value can't be null."), this); }
            }
            
            public TBuilder GetShareClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraShareClause where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Same pattern as GetCalMeasExprBuilder, restricted to OraShareClause types.
                return ((IBaseBuilder) this).GetBuilder<OraShareClause, TNode, TBuilder>(factory, ref this.shareClause);
            }

            public void SetShareClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraShareClause
            {
                this.shareClause.SetBuilder(builder, this);
            }

            public MemberProxy<OraShareClause> GetShareClauseSlot()
            {
                return CreateMemberProxy(this, (builder) => {
                                                   ref var shareClause = ref builder.shareClause;
                                                   return ref shareClause;
                                               });
            }
            
            protected override OraShareOfExpression BuildImpl()
            {
                // With an origin, building means copying it; any null that GetValue yields makes
                // Copy keep the origin's child, and the copy tracker token is forwarded.
                if (Origin != null)
                {
                    return Origin.Copy(
                        calMeasExpr.GetValue(),
                        shareClause.GetValue(),
                        CopyTrackerToken);
                }
                // Without an origin both members must be present; the ArgumentNullException from
                // the emitter is turned into the builder's missing-member exception, and Comments
                // are passed along to the emitter.
                try
                {
                    return OraEmit.Instance.ShareOfExpression(
                        calMeasExpr.GetValue(),
                        shareClause.GetValue(),
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
