/*
 * Wraps a single Snowflake multi-line literal as an expression node, so it can stand wherever an
 * SQL expression is expected. An internal constructor checks that Value is present before a
 * protected constructor stores it. GetSlot exposes that value as the only slot, and the nested
 * Serializer writes and reads it. The nested Builder either copies its origin or asks SfEmit for a
 * new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Ast = Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast {
    /// <summary>
    /// Represents a multi-line literal expression.
    /// </summary>
    public partial class SfMultiLineLiteralExpr : SqlExpr, ISfAst {

        public readonly SfMultiLineLiteral Value;
        public const string NodeName = "MultiLineLiteralExpr";
        static readonly Nil InitToken = SfLanguageServices.InitToken;
        static NodeFactory factory;
        const long uniqueKey = 639276724022905627L;
    /// <summary>
    /// Validates first and then chains to the storing constructor; MemberValidation returns true or
    /// throws, so the ternary always passes value and never null.
    /// </summary>
    [ExcludeFromCodeCoverage]
        internal SfMultiLineLiteralExpr(SfMultiLineLiteral value) : this(MemberValidation(value) ? value : null, 0)
        {
        }
        
        protected override Precedence Precedence { get { return Precedence.Primary; } }
        /// <summary>
        /// Throws ArgumentNullException naming "Value" when value is null, and otherwise returns
        /// true so the check can run inside constructor initializers.
        /// </summary>
        [ExcludeFromCodeCoverage]

        private static bool MemberValidation(SfMultiLineLiteral value)
        {
            string param;
            if (value == null)
                param = "Value";
            else param = null;
            if (param != null)
                throw new ArgumentNullException(param, "SfMultiLineLiteralExpr must not contain null members.");
            return true;
        }
        /// <summary>
        /// The extra int selects this unchecked constructor. Serializer.CreateObject uses it, so a
        /// deserialized null Value is not rejected here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfMultiLineLiteralExpr(SfMultiLineLiteral value, int __filler) : base(0) 
        {
            _ = InitToken;
            Value = value;
        }
        /// <summary>
        /// Performs the same check, keeps the caller's location and marks the node as not being an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfMultiLineLiteralExpr(SfMultiLineLiteral value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : null) {
        }
        [ExcludeFromCodeCoverage]
        protected SfMultiLineLiteralExpr(ref LocationInfo locationInfo, SfMultiLineLiteral value) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Value = value;
        }
        /// <summary>
        /// This constructor and the three below build error or raw-text nodes and leave Value
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfMultiLineLiteralExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { 
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfMultiLineLiteralExpr(Sequence<PlainAtom> text) : base(text)
        { 
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfMultiLineLiteralExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { 
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfMultiLineLiteralExpr(PlainAtom node) : base(node) 
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.MultiLineLiteralExpr; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Value is slot 0 and the only slot, which matches SlotCount 1; any other index
            // throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Value);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Gets the factory to construct instances of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfMultiLineLiteralExpr, Builder> Factory { get { return (factory ?? (factory = new NodeFactory())); } }
    
        /// <summary>
        /// Creates a copy of this node replacing the specified members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfMultiLineLiteralExpr Copy(SfMultiLineLiteral value = default(SfMultiLineLiteral), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current Value, so Copy() with no arguments yields an
            // equivalent node that is created through SfEmit and linked to this one by TrackCopy.
            var re = SfEmit.Instance.CreateMultiLineLiteralExpr((value ?? Value));
            TrackCopy(re, trackerTokenSource);
            return re;
        }

        [ExcludeFromCodeCoverage]
        protected override Ast::Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from whatever the replacer returns for Value.
            return SfEmit.Instance.CreateMultiLineLiteralExpr(ctx.Apply(Value));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfMultiLineLiteralExpr, Builder>
        {
            protected override SfMultiLineLiteralExpr CreateErrorNode(ref LocationInfo location) { return new SfMultiLineLiteralExpr(ref location); }
            protected override SfMultiLineLiteralExpr CreateErrorNode(Sequence<PlainAtom> text) { return new SfMultiLineLiteralExpr(text); }

            public override Builder CreateBuilder(SfMultiLineLiteralExpr node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfMultiLineLiteralExpr>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SfMultiLineLiteralExpr node, SerializerContext ctx)
            {
                // The single child written here is the single child that CreateObject reads back,
                // so both methods must stay in step.
                ctx.Write(node.Value);
            }

            protected override SfMultiLineLiteralExpr CreateObject(SerializerContext ctx)
            {
                return new SfMultiLineLiteralExpr((SfMultiLineLiteral)ctx.Read(), 0);
            }
        }
        
        /// <summary>
        /// Represents a multi-line literal expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfMultiLineLiteralExpr>
        {
            SfMultiLineLiteral value;

            public Builder(SfMultiLineLiteralExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    value = origin.Value;
                }
            }
            
            public override Int32 TypeId { get { return SfConstants.MultiLineLiteralExpr; } }

            public SfMultiLineLiteral Value {
                get {
                    return value;
                }
                set {
                    // Null is refused only when the builder has no origin; with an origin, a null
                    // value makes Copy keep the origin's Value.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "Value value can't be null.");
                    this.value = value;
                    SetModified();
                }
            }

            protected override SfMultiLineLiteralExpr BuildImpl()
            {
                // Building from an origin copies it, so a value that was never set or was set to
                // null leaves the original literal in place.
                if (Origin != null)
                    return Origin.Copy(value, CopyTrackerToken);

                try
                {
                    // Without an origin, the emitter builds a fresh node, and any
                    // ArgumentNullException it throws is translated into the builder's
                    // missing-member exception.
                    return SfEmit.Instance.MultiLineLiteralExpr(value);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
