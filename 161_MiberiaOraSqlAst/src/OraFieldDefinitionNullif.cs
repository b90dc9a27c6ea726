/*
 * Defines the syntax-tree node for a NULLIF, NO NULLIF or DEFAULTIF field-definition item, made of
 * a keyword, a comparison operator and a value that is either an SqlLiteral or an OraKeyword. As
 * in the neighbouring node types, internal constructors check for nulls and then chain to
 * protected constructors that only assign fields. Unlike them, Copy accepts optional replacement
 * children, and the Builder holds editable children that it passes to Copy or OraEmit when built.
 * The value is a Choice, so slot filling, serialization and building all go through the Choice's
 * own methods and never through a plain node write or read.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    #region Definition

    public class OraFieldDefinitionNullif : OraFieldDefinitionsItem
    {
        public readonly OraNullifNoNullifDefaultifKeyword Keyword;
        public readonly OraComparisonOperator Comparison;
        /// <summary>
        /// A two-way Choice holding either a literal or a keyword; code that reads it has to check
        /// which kind is present.
        /// </summary>
        public readonly Choice<SqlLiteral, OraKeyword> Value;
        public new const string NodeName = "FieldDefinitionNullif";
        /// <summary>
        /// MemberValidation runs before chaining and throws on the first null member, so the
        /// conditional always passes keyword through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFieldDefinitionNullif(OraNullifNoNullifDefaultifKeyword keyword, OraComparisonOperator comparison, Choice<SqlLiteral, OraKeyword> value)
            : this(MemberValidation(keyword, comparison, value) ? keyword : null, comparison, value, 0)
        {
        }
        /// <summary>
        /// The checks run in order Keyword, Comparison, then the Choice's Value. A Choice whose
        /// Value is null is reported as "Value" even though the Choice itself is not a reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraNullifNoNullifDefaultifKeyword keyword, OraComparisonOperator comparison, Choice<SqlLiteral, OraKeyword> value)  {
            string memberName = null;
            if (keyword == null) {
                memberName = "Keyword";
            } else if (comparison == null) {
                memberName = "Comparison";
            } else if (value.Value == null) {
                memberName = "Value";
            }
            if (memberName != null) {
                throw new ArgumentNullException(memberName, "OraFieldDefinitionNullif must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only makes this overload distinct; the serializer uses it to assign
        /// the children without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionNullif(OraNullifNoNullifDefaultifKeyword keyword, OraComparisonOperator comparison, Choice<SqlLiteral, OraKeyword> value, int __filler) : base(0)
        {
            Keyword = keyword;
            Comparison = comparison;
            Value = value;
        }
        /// <summary>
        /// Validates like the plain constructor and also keeps location information; the node is
        /// not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFieldDefinitionNullif(OraNullifNoNullifDefaultifKeyword keyword, OraComparisonOperator comparison, Choice<SqlLiteral, OraKeyword> value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, comparison, value) ? keyword : null, comparison, value)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionNullif(ref LocationInfo locationInfo, OraNullifNoNullifDefaultifKeyword keyword, OraComparisonOperator comparison, Choice<SqlLiteral, OraKeyword> value) : base(ref locationInfo, false)
        {
            Keyword = keyword;
            Comparison = comparison;
            Value = value;
        }
        /// <summary>
        /// Lets subclasses pass their own error flag and leaves all three children unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionNullif(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraFieldDefinitionNullif(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Error node at a location with no children; it passes true as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFieldDefinitionNullif(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionNullif(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.FieldDefinitionNullif;
            }
        }
        /// <summary>
        /// Slots 0 and 1 hold node children directly. Slot 2 is filled by the Choice itself, which
        /// fills the slot with whichever alternative it holds. Other indexes throw, in line with
        /// SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Keyword);
                case 1:
                    return slot.Fill(Comparison);
                case 2:
                    return Value.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        #endregion
        #region Factory
        /// <summary>
        /// Created on first access to Factory and then reused.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraFieldDefinitionNullif, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Gives generic parsing and editing code error nodes and builders of this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraFieldDefinitionNullif, Builder>
        {
            protected override OraFieldDefinitionNullif CreateErrorNode(ref LocationInfo location)
            {
                return new OraFieldDefinitionNullif(ref location);
            }

            protected override OraFieldDefinitionNullif CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraFieldDefinitionNullif(text);
            }
            public override Builder CreateBuilder(OraFieldDefinitionNullif node)
            {
                return new Builder(node);
            }
        }

        #endregion
        #region Copy convenience method
        /// <summary>
        /// Any argument left at its default keeps this node's child: a null keyword or comparison,
        /// or a value whose Kind is ChoiceKind.None. For example, Copy(comparison: op) keeps
        /// Keyword and Value and swaps only the operator. A child therefore cannot be cleared to
        /// null through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFieldDefinitionNullif Copy(OraNullifNoNullifDefaultifKeyword keyword = null, OraComparisonOperator comparison = null, Choice<SqlLiteral, OraKeyword> value = default(Choice<SqlLiteral, OraKeyword>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateFieldDefinitionNullif((keyword == null) ? this.Keyword : keyword, (comparison == null) ? this.Comparison : comparison, (value.Kind == ChoiceKind.None) ? this.Value : value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child goes through the replacer context, including the Choice, and the results form
        /// a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateFieldDefinitionNullif(ctx.Apply(Keyword), ctx.Apply(Comparison), ctx.Apply(Value));
        }

        #endregion
#pragma warning disable SYSLIB0013//Generated code
        #region Serialization
        /// <summary>
        /// Key that identifies this node type in serialized data; it must stay stable for stored
        /// data to be readable.
        /// </summary>
        const long uniqueKey = 639276723778529987L;
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraFieldDefinitionNullif>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// The keyword and comparison are written as nodes, and the Choice then writes itself
            /// last. CreateObject reads in this same order.
            /// </summary>
            protected override void WriteChildren(OraFieldDefinitionNullif node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Comparison);
                node.Value.Serialize(ctx);
            }
            protected override OraFieldDefinitionNullif CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so two node reads come first and
                // Choice.Read last, matching WriteChildren. The filler constructor skips
                // validation.
                return new OraFieldDefinitionNullif(((OraNullifNoNullifDefaultifKeyword)(ctx.Read())), ((OraComparisonOperator)(ctx.Read())), Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteral, OraKeyword>.Read(ctx), 0);
            }
        }

        #endregion
#pragma warning restore SYSLIB0013//Generated code
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFieldDefinitionNullif>
        {
            /// <summary>
            /// The child values being edited. They start from the origin when there is one and stay
            /// null otherwise, until a setter runs.
            /// </summary>
            OraNullifNoNullifDefaultifKeyword keyword;
            OraComparisonOperator comparison;
            Choice<SqlLiteral, OraKeyword> value;
            /// <summary>
            /// A nested builder for the Choice, created only when ValueBuilder is first read.
            /// </summary>
            ChoiceBuilder<SqlLiteral, OraKeyword> valueBuilder;
            public Builder(OraFieldDefinitionNullif origin = null) : base(origin)
            {
                if (origin != null) {
                    keyword = origin.Keyword;
                    comparison = origin.Comparison;
                    value = origin.Value;
                }
            }
            public override int TypeId
            {
                get
                {
                    return OraConstants.FieldDefinitionNullif;
                }
            }

            public OraNullifNoNullifDefaultifKeyword Keyword
            {
                get
                {
                    return keyword;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null here
                    // makes BuildImpl's Copy keep the origin's keyword.
                    if (Origin == null && value == null) {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    keyword = value;
                    SetModified();
                }
            }

            public OraComparisonOperator Comparison
            {
                get
                {
                    return comparison;
                }
                set
                {
                    // As with Keyword: a null is allowed only with an origin, and it means "keep
                    // the origin's comparison".
                    if (Origin == null && value == null) {
                        throw new ArgumentNullException("value", "Comparison value can't be null.");
                    }
                    comparison = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Created lazily from the current value, so edits made through it start from the
            /// keyword or literal already chosen.
            /// </summary>
            public ChoiceBuilder<SqlLiteral, OraKeyword> ValueBuilder
            {
                get
                {
                    return valueBuilder ?? (valueBuilder = CreateChoiceBuilder(value));
                }
            }

            public Choice<SqlLiteral, OraKeyword> Value
            {
                get
                {
                    return value;
                }
                // A Choice with a null Value is rejected only when there is no origin.
                set
                {
                    if (Origin == null && value.Value == null) {
                        throw new ArgumentNullException("value", "Value value can't be null.");
                    }
                    this.value = value;
                    SetModified();
                    // Drops any nested builder so that BuildImpl uses this assigned Choice and not
                    // stale edits made through ValueBuilder.
                    valueBuilder = null;
                }
            }
            /// <summary>
            /// If a nested value builder exists, it is built first and the result is stored back
            /// into value, so a later build without further changes uses the same Choice.
            /// </summary>
            protected override OraFieldDefinitionNullif BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the edited children go through Copy. Unset members pass null
                    // or a None choice, so Copy keeps the origin's values, and the result is
                    // tracked with CopyTrackerToken.
                    return Origin.Copy(keyword, comparison, (valueBuilder != null) ? (value = valueBuilder.Build()) : value, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the members the caller never set are still null, so
                    // OraEmit can fail with ArgumentNullException.
                    return OraEmit.Instance.FieldDefinitionNullif(keyword, comparison, (valueBuilder != null) ? (value = valueBuilder.Build()) : value);
                }
                catch (ArgumentNullException e)
                {
                    // Turns that failure into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
