/*
 * Defines an immutable syntax-tree node made of a comma, a keyword held as NullIf, an optional
 * equals operator and an identifier value, always in that child order. The public-facing
 * constructors check for null children through MemberValidation, while the __filler constructor
 * used by the serializer skips that check. Error nodes come from the nested NodeFactory. GetSlot,
 * Replace and the serializer's WriteChildren and CreateObject all rely on the same four-child
 * order, so changing one means changing all of them. Edits go through Builder, which copies an
 * origin node via Copy or, with no origin, asks TdsEmit for a new node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsFLCommaNullIf : TdsCompound, IFLoadAst
    {
        /// <summary>
        /// Comma, NullIf and Value are required and MemberValidation rejects them when null; Equals
        /// is an Option and may legitimately be empty.
        /// </summary>
        public readonly TdsComma Comma;
        public readonly TdsKeyword NullIf;
        public readonly Option<TdsOperator> Equals;
        public readonly TdsIdent Value;

        public const string NodeName = "FLCommaNullIf";
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key, so it must stay
        /// distinct from the other node types' keys and unchanged between writing and reading.
        /// </summary>
        private const long uniqueKey = 639276723738919834L;

        /// <summary>
        /// Validating constructor: MemberValidation runs inside the this(...) argument list, so it
        /// throws before any field is assigned. It returns true or throws, so the conditional
        /// always passes comma through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsFLCommaNullIf(TdsComma comma, TdsKeyword nullIf, Option<TdsOperator> equals, TdsIdent value)
            : this(
            MemberValidation(comma, nullIf, value) ? comma : default(TdsComma), nullIf, equals, value, 0)
        {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsComma comma, TdsKeyword nullIf, TdsIdent value)
        {
            // Reports only the first null member, checked in the order Comma, NullIf, Value. For
            // example, a non-null comma with a null nullIf yields "NullIf" even if value is null
            // too; Equals is not checked.
            string argumentName = comma == null ? "Comma" : nullIf == null ? "NullIf" : value == null ? "Value" : null;
            if (argumentName != null)
            {
                throw new ArgumentNullException(argumentName, "TdsFLCommaNullIf must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The extra int __filler only separates this unchecked overload from the validating one.
        /// Serializer.CreateObject uses it to rebuild nodes without MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLCommaNullIf(TdsComma comma, TdsKeyword nullIf, Option<TdsOperator> equals, TdsIdent value, int __filler)
            : base(0)
        {
            this.Comma = comma;
            this.NullIf = nullIf;
            this.Equals = equals;
            this.Value = value;
        }

        /// <summary>
        /// Applies the same null check as the first constructor but also records the source
        /// location, passing false as the base error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsFLCommaNullIf(TdsComma comma, TdsKeyword nullIf, Option<TdsOperator> equals, TdsIdent value, ref LocationInfo locationInfo)
            : this(
            ref locationInfo, MemberValidation(comma, nullIf, value) ? comma : default(TdsComma), nullIf, equals, value)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLCommaNullIf(ref LocationInfo locationInfo, TdsComma comma, TdsKeyword nullIf, Option<TdsOperator> equals, TdsIdent value)
            : base(ref locationInfo, false)
        {
            this.Comma = comma;
            this.NullIf = nullIf;
            this.Equals = equals;
            this.Value = value;
        }

        /// <summary>
        /// The constructors from here down assign no children, so Comma, NullIf and Value stay null
        /// and Equals keeps its default. NodeFactory uses the raw-text form and the location-only
        /// form, which always passes true, to make error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLCommaNullIf(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsFLCommaNullIf(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsFLCommaNullIf(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsFLCommaNullIf(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.FLCommaNullIf; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots are 0 Comma, 1 NullIf, 2 Equals and 3 Value. This must agree with SlotCount
            // and the serializer's order. The optional Equals fills the slot itself, so the Option
            // decides what an empty value puts there.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Comma);
                case 1:
                    return slot.Fill(this.NullIf);
                case 2:
                    return this.Equals.Fill(ref slot);
                case 3:
                    return slot.Fill(this.Value);
            }
            // Any index outside 0..3, negative ones included, ends up here.
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdsFLCommaNullIf, Builder> Factory
        {
            // Created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsFLCommaNullIf Copy(bool? equals = null, TdsIdent value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // equals works as a tri-state: null keeps this.Equals, true puts in an Equals
            // operator, and false clears it to Option.Empty. Comma and NullIf are always reused
            // from this node, and a null value keeps the current Value.
            var result = TdsEmit.Instance.CreateFLCommaNullIf(this.Comma, this.NullIf, equals != null ? equals.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Equals : Option.Empty : this.Equals, value ?? this.Value);
            // Links the new node to this one through the optional tracker token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rebuilds the node with each of the four children passed through the replacer
            // context, in slot order.
            return TdsEmit.Instance.CreateFLCommaNullIf(ctx.Apply(this.Comma), ctx.Apply(this.NullIf), ctx.Apply(this.Equals), ctx.Apply(this.Value));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdsFLCommaNullIf, Builder>
        {
            protected override TdsFLCommaNullIf CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLCommaNullIf(ref location);
            }

            protected override TdsFLCommaNullIf CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLCommaNullIf(text);
            }

            public override Builder CreateBuilder(TdsFLCommaNullIf node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsFLCommaNullIf>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdsFLCommaNullIf node, SerializerContext ctx)
            {
                ctx.Write(node.Comma);
                ctx.Write(node.NullIf);
                // The Option writes itself, so the empty case is recorded too; CreateObject reads
                // it back with Option<TdsOperator>.Read at the same position.
                node.Equals.Serialize(ctx);
                ctx.Write(node.Value);
            }

            protected override TdsFLCommaNullIf CreateObject(SerializerContext ctx)
            {
                // Reads the children in exactly the order WriteChildren wrote them. It uses the
                // unchecked __filler constructor, so no null check happens here.
                return new TdsFLCommaNullIf((TdsComma)ctx.Read(), (TdsKeyword)ctx.Read(), Option<TdsOperator>.Read(ctx), (TdsIdent)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLCommaNullIf>
        {
            /// <summary>
            /// Null means "leave as is" when copying an origin; Copy gives true and false their
            /// meaning.
            /// </summary>
            private bool? equals;
            private TdsIdent value;

            public Builder(TdsFLCommaNullIf origin = null)
                : base(origin)
            {
                
                if (origin != null)
                {
                    // Only a present operator sets equals, and then to true. An origin without one
                    // leaves equals null, so Copy keeps its empty Option.
                    if(origin.Equals.HasValue)
                    {
                        equals = origin.Equals.HasValue;
                    }
                    this.value = origin.Value;
                }
            }

            public override int TypeId { get { return TdsConstants.FLCommaNullIf; } }

            public bool? Equals
            {
                get
                {
                    return this.equals;
                }
                set
                {
                    this.equals = value;
                    SetModified();
                }
            }

            public TdsIdent Value
            {
                get
                {
                    return this.value;
                }
                set
                {
                    // With an origin, null is accepted and makes Copy keep the origin's Value;
                    // without an origin, a value must be supplied.
                    if (Origin == null && value == null) throw new ArgumentNullException("value", "Value value can't be null.");
                    this.value = value;
                    SetModified();
                }
            }

            protected override TdsFLCommaNullIf BuildImpl()
            {
                // With an origin, any member left null falls back to the origin's value through
                // Copy's null handling.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.equals, this.value, this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the emit call gets the collected value, equals flag and
                    // comments. An ArgumentNullException from it is rethrown as the builder's
                    // missing-member exception.
                    return TdsEmit.Instance.FLCommaNullIf( this.value, this.equals, this.Comments);
                }
                catch (ArgumentNullException exc)
                {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}
