/*
 * Wraps a single child that holds one of two alternatives, a keyword or the indicator clause node,
 * as an immutable syntax-tree node. The internal constructors reject a choice whose Value is null
 * and then chain to protected constructors that only assign. The error-node constructors serve the
 * nested factory. The one child is exposed as slot 0, serialized as a whole choice, and rebuilt by
 * Copy and Replace through OraEmit. The nested Builder holds the choice either directly or through
 * a choice builder it creates on demand, and it refuses a null choice when it has no origin.
 */
using Miberia.AnsiSql.AST;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlCDeclarationProperty : OraCompound
    {
        /// <summary>
        /// Holds one of the two alternatives. Validation looks only at its Value, so whichever
        /// alternative it carries must be non-null.
        /// </summary>
        public readonly Choice<OraCDeclarationPropertyKeyword, OraPlCDeclarationIndicatorClause> PropertyOption;

        public const string NodeName = "PlCDeclarationProperty";

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<OraCDeclarationPropertyKeyword, OraPlCDeclarationIndicatorClause> propertyOption)
        {
            var nullMember =
                                    propertyOption.Value == null ? "PropertyOption" :null;
            if (nullMember != null)
            {
                throw new System.ArgumentNullException(nullMember, "OraPlCDeclarationProperty must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The conditional always forwards propertyOption, because MemberValidation either throws
        /// or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationProperty(Choice<OraCDeclarationPropertyKeyword, OraPlCDeclarationIndicatorClause> propertyOption) : this(MemberValidation(propertyOption) ? propertyOption : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationProperty(Choice<OraCDeclarationPropertyKeyword, OraPlCDeclarationIndicatorClause> propertyOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(propertyOption) ? propertyOption : default) { }

        /// <summary>
        /// Assigns without checking. The unused int parameter only keeps this signature apart from
        /// the internal one-argument constructor, and the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationProperty(Choice<OraCDeclarationPropertyKeyword, OraPlCDeclarationIndicatorClause> propertyOption, int __filler)
            : base(0)
        {
            PropertyOption = propertyOption;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationProperty(ref LocationInfo locationInfo, Choice<OraCDeclarationPropertyKeyword, OraPlCDeclarationIndicatorClause> propertyOption)
            : base(ref locationInfo, false)
        {
            PropertyOption = propertyOption;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationProperty(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlCDeclarationProperty(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: it passes isError true and leaves PropertyOption unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlCDeclarationProperty(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationProperty(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PlCDeclarationProperty; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, and the choice fills the slot through its own Fill method.
            if (index == 0) return PropertyOption.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must match the single index GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraPlCDeclarationProperty, OraPlCDeclarationProperty.Builder>
        {
            protected override OraPlCDeclarationProperty CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlCDeclarationProperty(ref location);
            }

            protected override OraPlCDeclarationProperty CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlCDeclarationProperty(text);
            }

            public override OraPlCDeclarationProperty.Builder CreateBuilder(OraPlCDeclarationProperty node)
            {
                return new OraPlCDeclarationProperty.Builder(node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlCDeclarationProperty, OraPlCDeclarationProperty.Builder> Factory
        {
            // The factory is built on the first read and cached in the static field above.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlCDeclarationProperty>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraPlCDeclarationProperty node, SerializerContext ctx)
            {
                // The choice is written as one unit, and CreateObject reads exactly that one unit
                // back.
                node.PropertyOption.Serialize(ctx);
            }

            protected override OraPlCDeclarationProperty CreateObject(SerializerContext ctx)
            {
                // Builds the node through the non-validating constructor, so a deserialized choice
                // is not null-checked.
                return new OraPlCDeclarationProperty(Choice<OraCDeclarationPropertyKeyword, OraPlCDeclarationIndicatorClause>.Read(ctx), 0);
            }
        }
        const long uniqueKey = 639276723780309208;

        [ExcludeFromCodeCoverage]
        public OraPlCDeclarationProperty Copy(Choice<OraCDeclarationPropertyKeyword, OraPlCDeclarationIndicatorClause> propertyOption = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A Kind equal to its default value marks an omitted argument, so Copy() with no
            // arguments reuses PropertyOption, while any choice with a non-default Kind replaces
            // it. TrackCopy then links the result to the token source.
            var ret = OraEmit.Instance.CreatePlCDeclarationProperty(propertyOption.Kind == default ? PropertyOption : propertyOption);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The choice passes through the replacer context as a whole before the new node is
            // built.
            return OraEmit.Instance.CreatePlCDeclarationProperty(ctx.Apply(PropertyOption));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlCDeclarationProperty>
        {
            Choice<OraCDeclarationPropertyKeyword, OraPlCDeclarationIndicatorClause> propertyOption;
            ChoiceBuilder<OraCDeclarationPropertyKeyword, OraPlCDeclarationIndicatorClause> propertyOptionBuilder;

            public Builder(OraPlCDeclarationProperty origin = null)
                : base(origin)
            {
                if (origin != null) {
                    propertyOption = origin.PropertyOption;
                }
            }

            public override int TypeId { get { return OraConstants.PlCDeclarationProperty; } }

            public ChoiceBuilder<OraCDeclarationPropertyKeyword, OraPlCDeclarationIndicatorClause> PropertyOptionBuilder
            {
                // Created on first access from the choice that is current at that moment.
                get { return propertyOptionBuilder ?? (propertyOptionBuilder = CreateChoiceBuilder(propertyOption)); }
            }

            public Choice<OraCDeclarationPropertyKeyword, OraPlCDeclarationIndicatorClause> PropertyOption
            {
                get { return propertyOption; }
                // The null check applies only when there is no origin; with an origin, the value
                // goes to Copy at build time without being checked here.
                set { if(Origin == null && value.Value == null) {
	                                throw new System.ArgumentNullException("value", "PropertyOption value can't be null.");} 
                                // Clearing the builder makes the assigned value the one BuildImpl
                                // uses instead of a result from an older choice builder.
                                this.propertyOption = value; SetModified(); propertyOptionBuilder = null; }
            }

            protected override OraPlCDeclarationProperty BuildImpl()
            {
                if (Origin != null)
                {
                    // When a choice builder exists, its result is also written back into
                    // propertyOption before use, so later reads of PropertyOption return the built
                    // value.
                    return Origin.Copy(propertyOptionBuilder != null ? propertyOption = propertyOptionBuilder.Build() : propertyOption, CopyTrackerToken);
                }
	            try {
		            // Same write-back as the origin branch; an ArgumentNullException raised during
		            // creation is converted by GetMissingMemberException.
		            return OraEmit.Instance.PlCDeclarationProperty(propertyOptionBuilder != null ? propertyOption = propertyOptionBuilder.Build() : propertyOption);
	            } catch (ArgumentNullException e) {
		            throw GetMissingMemberException(e);
	            }
            }
        }
    }
}
