/*
 * Defines an immutable syntax-tree node that holds a keyword and a literal expression, derived
 * from TdsMLBeginOption. The internal constructors run MemberValidation before chaining to the
 * protected constructors that set the fields, while the serializer builds nodes straight from
 * stored children. GetSlot and SlotCount expose the two children in a fixed order, and the
 * Serializer writes and reads them in that same order. The nested Builder edits only Value and
 * either copies an origin node or emits a new one through TdsEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
namespace Miberia.T12Data.Script.Ast
{
    public class TdsMLDataEncryption : TdsMLBeginOption
    {
        /// <summary>
        /// Child slot 0; the validating constructors refuse a null here.
        /// </summary>
        public readonly TdsKeyword DataEncryption;
        /// <summary>
        /// Child slot 1, and the only member the Builder can replace.
        /// </summary>
        public readonly TdsLiteralExpr Value;
        public new const string NodeName = "MLDataEncryption";

        //
        // Factory methods
        //

        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// dataEncryption through unchanged, and the null check runs before any base constructor
        /// executes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLDataEncryption(TdsKeyword dataEncryption, TdsLiteralExpr value)
            : this(MemberValidation(dataEncryption,value) ? dataEncryption : null, value, 0)
        {
        }

        /// <summary>
        /// DataEncryption is checked first, so when both arguments are null the exception names
        /// DataEncryption; returning true lets the call sit inside a constructor-chain expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( TdsKeyword dataEncryption
            , TdsLiteralExpr value)
        {
            string param_name = dataEncryption == null ? "DataEncryption"
              : value == null ? "Value"
              : null;
            if (param_name != null)
                throw new ArgumentNullException(param_name
                    , "TdsMLDataEncryption must not contain null members.");

            return true;
        }

        /// <summary>
        /// Sets the fields without validation; the int parameter only separates this overload from
        /// the validating two-argument one, and the Serializer calls it directly, so deserialized
        /// nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDataEncryption(TdsKeyword dataEncryption
            , TdsLiteralExpr value, int __filler)
            : base(0)
        {
            this.DataEncryption = dataEncryption;
            this.Value = value;
        }

        /// <summary>
        /// Same validation as the two-argument constructor, but keeps the supplied source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLDataEncryption(TdsKeyword dataEncryption, TdsLiteralExpr value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dataEncryption,value) ? dataEncryption : null, value)
        {
        }

        /// <summary>
        /// Passes false as the error flag to the base, marking a well-formed node at the given
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDataEncryption(ref LocationInfo locationInfo, TdsKeyword dataEncryption, TdsLiteralExpr value)
            : base(ref locationInfo, false)
        {
            this.DataEncryption = dataEncryption;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLDataEncryption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructor over raw text, used by NodeFactory; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLDataEncryption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor at a location, used by NodeFactory; it always sets isError and
        /// leaves both members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLDataEncryption(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLDataEncryption(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.MLDataEncryption; } }

        /// <summary>
        /// Index 0 is the keyword filled as an Atom and index 1 the literal filled as an ICompound;
        /// any other index throws, so this mapping must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0)
                return slot.Fill((Atom) this.DataEncryption);
                    
                    if(index == 1)
                return slot.Fill((ICompound) this.Value);
                    
                    throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// The factory is created on first access and cached in the static field for later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<TdsMLDataEncryption, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Builds a new node through TdsEmit rather than changing this one; a null value keeps the
        /// current Value, and DataEncryption is always reused. The copy is then registered with
        /// TrackCopy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMLDataEncryption Copy(
                        TdsLiteralExpr value = default,
              Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copy = TdsEmit.Instance.CreateMLDataEncryption(DataEncryption, value ?? Value);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from the context's replacement of each child, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLDataEncryption(ctx.Apply(DataEncryption), ctx.Apply(Value));
        }

        /// <summary>
        /// Supplies the error nodes and builders behind the shared Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
            private class NodeFactory : Factory<TdsMLDataEncryption, Builder>
        {
            protected override TdsMLDataEncryption CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLDataEncryption(ref location);
            }

            protected override TdsMLDataEncryption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLDataEncryption(text);
            }

            public override Builder CreateBuilder(TdsMLDataEncryption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for composition as an ISerializerDelegate, with Key identifying this node
        /// type's serialized form.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLDataEncryption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in this same
            /// order.
            /// </summary>
            protected override void WriteChildren(TdsMLDataEncryption node, SerializerContext ctx)
            {
                ctx.Write(node.DataEncryption);
                ctx.Write(node.Value);
            }

            protected override TdsMLDataEncryption CreateObject(SerializerContext ctx)
            {
                // Reads the keyword, then the literal, and uses the filler constructor, so no null
                // check is made on deserialized members.
                return new TdsMLDataEncryption((TdsKeyword)ctx.Read(), (TdsLiteralExpr)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723738990599L;

        /// <summary>
        /// Mutable editor for the node; it tracks only Value and either copies an origin node or
        /// emits a new one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLDataEncryption>
        {
            /// <summary>
            /// When editing an existing node, seeds the value member from it, so building without
            /// changes keeps the original literal.
            /// </summary>
            public Builder(TdsMLDataEncryption origin = null)
                : base(origin)
            {
                if (Origin != null)
                {
                    value.Value = Origin.Value;
                }
            }

            public override int TypeId { get { return TdsConstants.MLDataEncryption; } }

            public TdsLiteralExpr Value
            {
                get
                {
                    return value.Value;
                }

                set
                {
                    // Rejects null before storing, and passes this builder to SetValue along with
                    // the new literal.
                    this.value.SetValue(value ?? throw new System.ArgumentNullException("value", "Value value can't be null."), this);
                }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the value member through the base GetBuilder, which
                // receives the member by reference.
                return ((IBaseBuilder)this).GetBuilder(factory, ref value);
            }
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsLiteralExpr
            {
                value.SetBuilder(builder, this);
            }

            public MemberProxy<TdsLiteralExpr> GetValueSlot()
            {
                // The ref-returning lambda lets the proxy reach the value field inside whichever
                // builder it is given.
                return CreateMemberProxy<Builder, TdsLiteralExpr>(this, (Builder builder) => ref builder.value);
            }
            Member<TdsLiteralExpr> value;

            protected override TdsMLDataEncryption BuildImpl()
            {
                // With an origin, copies it using the current value; because Copy falls back on a
                // null value, an unset member keeps the origin's literal.
                if (Origin != null)
                    return Origin.Copy(value.GetValue(), CopyTrackerToken);

                try
                {
                    return TdsEmit.Instance.MLDataEncryption(value.GetValue(), Comments);
                }
                catch (ArgumentNullException param_exception)
                {
                    // Without an origin, a null-argument failure from the emit call is reported as
                    // the builder's missing-member exception.
                    throw GetMissingMemberException(param_exception);
                }
            }
        }
    }
}
