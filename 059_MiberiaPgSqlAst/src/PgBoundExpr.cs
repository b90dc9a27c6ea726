/*
 * Represents the boundExpr grammar node, which holds one choice between a MINVALUE/MAXVALUE
 * keyword and an SQL expression, and supplies the means to create, traverse, copy, rewrite,
 * serialize and build it. The internal constructors check that the choice holds a value before the
 * protected constructors store it, while the serializer uses the unchecked constructor. Traversal
 * exposes the choice as slot 0. Copy, Replace and the Builder create new nodes through PgEmit
 * rather than changing an existing node, whose field is readonly.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// ANTLR grammar rule: boundExpr
    /// </summary>
    public partial class PgBoundExpr : PgCompound
    {
        /// <summary>
        /// Unique name of this grammar rule: boundExpr
        /// </summary>
        public const string NodeName = "BoundExpr";

        /// <summary>
        /// Element: MINVALUE | MAXVALUE | sqlExpr
        /// </summary>
        public readonly Choice<PgMaxvalueOrMinvalueKeyword, SqlExpr> BoundExpr;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<PgMaxvalueOrMinvalueKeyword, SqlExpr> boundExpr)
        {
            // Yields the node name as the parameter name when the choice carries no value, and
            // null otherwise.
            var NAME = 
                (boundExpr.Value == null) ? NodeName : 
                null;

            if (NAME != null) throw new ArgumentNullException(NAME, "PgBoundExpr must not contain null members.");

            // Returning true lets the check run inside a constructor initializer, where only an
            // expression is allowed, so the argument is either passed through unchanged or an
            // exception is thrown.
            return true;
        }

        /// <summary>
        /// Checks first, then delegates to the filler overload; the 0 argument only selects that
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgBoundExpr(Choice<PgMaxvalueOrMinvalueKeyword, SqlExpr> boundExpr) : this(MemberValidation(boundExpr) ? boundExpr : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal PgBoundExpr(Choice<PgMaxvalueOrMinvalueKeyword, SqlExpr> boundExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(boundExpr) ? boundExpr : default) { }

        /// <summary>
        /// The unused int parameter separates this unchecked overload from the internal one with
        /// the same first parameter; the serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgBoundExpr(Choice<PgMaxvalueOrMinvalueKeyword, SqlExpr> boundExpr, int __filler)
            : base(0)
        {
            this.BoundExpr = boundExpr;
        }

        [ExcludeFromCodeCoverage]
        protected PgBoundExpr(ref LocationInfo locationInfo, Choice<PgMaxvalueOrMinvalueKeyword, SqlExpr> boundExpr)
            : base(ref locationInfo, false)
        {
            this.BoundExpr = boundExpr;
        }

        [ExcludeFromCodeCoverage]
        protected PgBoundExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgBoundExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always makes an error node and leaves BoundExpr at its default; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgBoundExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgBoundExpr(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.BoundExpr; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Slot 0 is the only child; the choice fills the slot itself.
                    return this.BoundExpr.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PgBoundExpr, Builder> Factory {
            get {
                // Created on first access and cached in the static field declared below.
                return PgBoundExpr.factory ?? (PgBoundExpr.factory = new NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        public PgBoundExpr Copy(Choice<PgMaxvalueOrMinvalueKeyword, SqlExpr> boundExpr = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A Choice with Kind 0, such as the default argument, keeps the current value, so
            // Copy() with no arguments reproduces this node's choice.
            var result = PgEmit.Instance.CreateBoundExpr(boundExpr.Kind == 0 ? BoundExpr : boundExpr);
            // Links the new node to this one through the optional token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }   

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to the child and builds a new node; this node is left as it
            // was.
            return PgEmit.Instance.CreateBoundExpr(ctx.Apply(this.BoundExpr));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgBoundExpr, Builder>
        {
            protected override PgBoundExpr CreateErrorNode(ref LocationInfo location)
            {
                return new PgBoundExpr(ref location);
            }
            protected override PgBoundExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgBoundExpr(text);
            }
            public override Builder CreateBuilder(PgBoundExpr node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgBoundExpr>
        {
            /// <summary>
            /// Identifies this node type in the serialized stream, so writer and reader must agree
            /// on it.
            /// </summary>
            public override long Key { get { return PgBoundExpr.uniqueKey; } }

            protected override void WriteChildren(PgBoundExpr node, SerializerContext ctx)
            {
                node.BoundExpr.Serialize(ctx);
            }

            protected override PgBoundExpr CreateObject(SerializerContext ctx)
            {
                // Reads must mirror the single write in WriteChildren; the filler constructor
                // skips the null check.
                return new PgBoundExpr(Choice<PgMaxvalueOrMinvalueKeyword, SqlExpr>.Read(ctx), 0);                
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgBoundExpr>
        {
            private Choice<PgMaxvalueOrMinvalueKeyword, SqlExpr> boundExpr;
            private ChoiceBuilder<PgMaxvalueOrMinvalueKeyword, SqlExpr> boundExprBuilder;

            public Builder(PgBoundExpr origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Starting from the origin's value lets a build with no changes copy the node
                    // as it was.
                    this.boundExpr = origin.BoundExpr;
                }
            }

            public override int TypeId { get { return PgConstants.BoundExpr; } }

            public ChoiceBuilder<PgMaxvalueOrMinvalueKeyword, SqlExpr> BoundExprBuilder
            {
                get
                {
                    // Created lazily from the current value; once it exists, BuildImpl takes the
                    // value from it instead of from the stored field.
                    return boundExprBuilder ?? (boundExprBuilder = CreateChoiceBuilder(boundExpr));
                }
            }

            public Choice<PgMaxvalueOrMinvalueKeyword, SqlExpr> BoundExpr
            {
                set
                {
                    // A null value is rejected only when there is no origin; with an origin it is
                    // accepted.
                    if (Origin == null && value.Value == null)
                        throw new ArgumentNullException("value", "BoundExpr value can't be null.");

                    this.boundExpr = value;
                    this.SetModified();

                    // Dropping the child builder makes the value just assigned win at build time.
                    this.boundExprBuilder = null;
                }
                get { return this.boundExpr; }
            }

            protected override PgBoundExpr BuildImpl()
            {
                if (this.Origin != null)
                {
                    var origin = this.Origin;
                    // The built value is also stored back into the field, so a later read of
                    // BoundExpr returns it.
                    return origin.Copy(boundExpr:this.boundExprBuilder == null ? this.boundExpr : this.boundExpr = this.boundExprBuilder.Build(), trackerTokenSource:this.CopyTrackerToken);
                }

                try
                {
                    var emit = PgEmit.Instance;
                    // Without an origin a fresh node is emitted from the current value.
                    return emit.BoundExpr(this.boundExprBuilder == null ? this.boundExpr : this.boundExpr = this.boundExprBuilder.Build());
                }
                catch (ArgumentNullException ex)
                {
                    // Turns the null-argument failure into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
    
    partial class PgBoundExpr // partial static
    {
        private static NodeFactory factory;
        /// <summary>
        /// Key the Serializer reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723731758557L;
    }
}
