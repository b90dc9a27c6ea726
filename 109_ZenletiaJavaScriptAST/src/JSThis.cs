/*
 * Represents a JavaScript this expression as a node whose single child is the keyword token and
 * whose precedence is atomic. Error constructors and NodeFactory create placeholder nodes, the
 * serializer writes and reads the keyword child, and Copy and Replace rebuild the node through
 * JSEmit.CreateThis. The nested Builder has no editable members: it copies an origin node or asks
 * JSEmit for a fresh one carrying only the builder's comments.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using CA = System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    public partial class JSThis : JSExpr
    {
        #region Children nodes

        public readonly JSKeyword This;

        #endregion Children nodes

        #region Node values

        public const string NodeName = "This";
#endregion Node values

#region JSExpr members

/// <summary>
/// Atomic precedence means a this expression is treated as a single indivisible operand wherever
/// precedence is compared.
/// </summary>
public override Precedence Precedence
{
get
{
return Precedence.Atomic;
}
}

#endregion JSExpr members

[ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSKeyword @this)
        {
            // The exception names the node ("This") as the parameter when the keyword is missing.
            var errParamName = @this == null? NodeName : null;
            if (errParamName != null) throw new System.ArgumentNullException(errParamName, "JSThis must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected JSThis(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSThis(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node holding only a location; the keyword child stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSThis(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSThis(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int AstType => JSConstants.This;

        [ExcludeFromCodeCoverage]
        protected sealed override int GetSlot(int index, ref Slot slot)
        {
            // The keyword is the only child at slot 0, matching SlotCount of 1; any other index
            // throws.
            if (index == 0) return slot.Fill(This);            
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int SlotCount => 1;

        #region Factory

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<JSThis, Builder> Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSThis, Builder>
        {
            protected override JSThis CreateErrorNode(ref LocationInfo location)
            {
                return new JSThis(ref location);
            }

            protected override JSThis CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSThis(text);
            }

            public override Builder CreateBuilder(JSThis node)
            {
                return new Builder(node);
            }
        }

        #endregion Factory

        #region Serializers

        [ExcludeFromCodeCoverage]
        [CA::Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JSThis>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(JSThis node, SerializerContext ctx)
            {
                // The keyword is the only child written, and CreateObject reads it back as the
                // first value, cast to JSKeyword.
                ctx.Write(node.This);
            }

            protected override JSThis CreateObject(SerializerContext ctx)
            {
                var instance = new JSThis((JSKeyword)ctx.Read(), 0);
                return instance;
            }
        }

        private const long uniqueKey = 635931956090415239L;

        #endregion Serializers

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSThis>
        {

            /// <summary>
            /// The builder has no member fields to seed from the origin, so this constructor only
            /// records the origin through the base class.
            /// </summary>
            public Builder(JSThis origin = null) : base(origin)
            {
                if (origin != null)
                {
                }
            }

            [ExcludeFromCodeCoverage]
            public sealed override int TypeId => JSConstants.This;

            [ExcludeFromCodeCoverage]
            protected override JSThis BuildImpl()
            {
                // With an origin, the result is a copy that reuses the origin's keyword; otherwise
                // a new node is emitted with the builder's comments.
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try
                {
                    return JSEmit.Instance.This(Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null argument from the emitter is turned into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion Builder

        #region Copy methods

        /// <summary>
        /// The copy reuses the same keyword instance, and TrackCopy links it to this node through
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSThis Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = JSEmit.Instance.CreateThis(This);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// The keyword passes through ctx.Apply and the result is rebuilt by the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateThis(ctx.Apply(This));

        #endregion Copy methods
    }
}
