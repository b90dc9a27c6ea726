/*
 * Represents an object privilege as a keyword followed by a value that is either a literal
 * expression or a name list, held in an immutable syntax-tree node with two children. Validating
 * constructors reject a null keyword or a Choice that holds no value. The unchecked constructor
 * serves deserialization. Copy, Replace and the Builder create new nodes through the emitter. The
 * Choice field fills its own slot and serializes itself, so WriteChildren and CreateObject handle
 * it through Choice methods rather than plain writes and reads, in matching order.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// RSObjectPrivilegeKeyword RSSqlLiteralExprOrSqlNameList
    /// </summary>
    /// <remarks>
    /// <para>
    /// Corresponding production rule:
    /// </para>
    ///     <c>&lt;object privilege&gt; ::= &lt;keyword&gt; &lt;value&gt;</c>
    /// </remarks>
    public class RSObjectPrivilege
        : RSCompound, ISqlObjectNamePrivileges, ISqlDataControlRole
    {
    
        public readonly RSObjectPrivilegeKeyword Keyword;
        /// <summary>
        /// Holds one of the two alternatives. Copy treats a Kind of 0 as no value given, and
        /// MemberValidation rejects a Choice whose Value is null.
        /// </summary>
        public readonly Choice<SqlLiteralExpr, SqlNameList> Value;

        public const string NodeName = "ObjectPrivilege";

        /// <summary>
        /// Cache behind the Factory property, created on first access and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        private const long uniqueKey = 639276723832917864L;

        /// <summary>
        /// MemberValidation throws or returns true, so keyword passes through unchanged; the
        /// ternary only lets the check run in the initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSObjectPrivilege(
            RSObjectPrivilegeKeyword keyword,
            Choice<SqlLiteralExpr, SqlNameList> value)
            :
                this(MemberValidation(
                    keyword,
                    value) ? keyword : null,
                    value,
                    0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            RSObjectPrivilegeKeyword keyword,
            Choice<SqlLiteralExpr, SqlNameList> value)
        {
            // Reports only the first null: if keyword is null, the exception names "Keyword" even
            // when the Choice is also empty.
            string whichNull = keyword == null
                ? "Keyword" : value.Value == null
                ? "Value" : null;

            if (whichNull != null)
                throw new ArgumentNullException(whichNull,
                    "RSObjectPrivilege must not contain null members.");

            return true;
        }

        /// <summary>
        /// Unchecked overload, told apart by the int parameter; CreateObject relies on it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSObjectPrivilege(
            RSObjectPrivilegeKeyword keyword,
            Choice<SqlLiteralExpr, SqlNameList> value,
            int __filler)
            : base(0)
        {
            this.Keyword = keyword;
            this.Value = value;
        }

        /// <summary>
        /// Validates like the two-argument constructor, then records the location and passes false
        /// as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal RSObjectPrivilege(RSObjectPrivilegeKeyword keyword, Choice<SqlLiteralExpr, SqlNameList> value,
            ref LocationInfo locationInfo)
            : this(ref locationInfo,MemberValidation(
                    keyword,
                    value) ? keyword : null,
                    value)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
         protected RSObjectPrivilege(
            ref LocationInfo locationInfo,
            RSObjectPrivilegeKeyword keyword,
            Choice<SqlLiteralExpr, SqlNameList> value)
            : base(ref locationInfo, false)
        {
        this.Keyword = keyword;
        this.Value = value;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSObjectPrivilege(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSObjectPrivilege(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with both members left at their defaults.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSObjectPrivilege(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSObjectPrivilege(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ObjectPrivilege; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Keyword);
                case 1:
                    // The Choice fills the slot itself with whichever alternative it holds.
                    return Value.Fill(ref slot);
            }
            // Reached for any index other than 0 or 1, which matches SlotCount of 2.
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<RSObjectPrivilege, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Each argument left at its default keeps this node's member. For example, Copy(keyword:
        /// k) keeps Value because a default Choice has Kind 0, and Copy(value: v) keeps Keyword
        /// because keyword is null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSObjectPrivilege Copy(
            RSObjectPrivilegeKeyword keyword = null,
            Choice<SqlLiteralExpr, SqlNameList> value = default(Choice<SqlLiteralExpr, SqlNameList>),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = RSEmit.Instance.CreateObjectPrivilege((object)keyword == null
                        ? this.Keyword : keyword, value.Kind == 0 ? Value : value); 
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from both children after the replacer context has processed each of
        /// them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateObjectPrivilege(
                ctx.Apply(Keyword), 
                ctx.Apply(Value)
            ); 
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSObjectPrivilege, Builder>
        {

            protected override RSObjectPrivilege CreateErrorNode(
                ref LocationInfo location)
            {
                return new RSObjectPrivilege(ref location);
            }

            protected override RSObjectPrivilege CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new RSObjectPrivilege(text);
            }

            public override Builder CreateBuilder(RSObjectPrivilege node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSObjectPrivilege>
        {

            public override long Key { get { return RSObjectPrivilege.uniqueKey; } }

            protected override void WriteChildren(RSObjectPrivilege node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                // The Choice writes itself so that Choice.Read in CreateObject can restore it,
                // together with which alternative was chosen.
                node.Value.Serialize(ctx);
            }

            protected override RSObjectPrivilege CreateObject(SerializerContext ctx)
            {
                // Reads in write order and uses the unchecked constructor.
                return new RSObjectPrivilege((RSObjectPrivilegeKeyword)ctx.Read(),
                    Choice<SqlLiteralExpr, SqlNameList>.Read(ctx), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSObjectPrivilege>
        {

            private RSObjectPrivilegeKeyword keyword;
            private Choice<SqlLiteralExpr, SqlNameList> value;
            /// <summary>
            /// Optional nested builder for the value; when present, it takes precedence over the
            /// value field at build time.
            /// </summary>
            private ChoiceBuilder<SqlLiteralExpr, SqlNameList> valueBuilder;

            /// <summary>
            /// Starting from an existing node copies both members, so a build with no changes
            /// reproduces them.
            /// </summary>
            public Builder(RSObjectPrivilege origin = null)
                :  base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                    value = origin.Value;
                }
            }

            public override int TypeId { get { return RSConstants.ObjectPrivilege; } }

            public RSObjectPrivilegeKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Null is rejected only without an origin; with an origin, a null keyword
                    // makes Copy keep the origin's keyword.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "Keyword value can't be null.");

                    keyword = value;
                    SetModified();
                }
            }

            public ChoiceBuilder<SqlLiteralExpr, SqlNameList> ValueBuilder
            {
                // Created on first access from the value held at that moment; later edits go
                // through this builder.
                get { return valueBuilder ?? (valueBuilder = CreateChoiceBuilder(value)); }
            }
            public Choice<SqlLiteralExpr, SqlNameList> Value
            {
                get { return value; }
                set
            {
                // The check looks at the Choice's content, so an empty Choice counts as null here.
                if (Origin == null && value.Value == null)
                    throw new ArgumentNullException("value", "Value value can't be null.");

                this.value = value;
                SetModified();
                // Discards any nested builder so that BuildImpl uses the Choice just assigned
                // rather than the builder's older state.
                valueBuilder = null;
            }
            }

            protected override RSObjectPrivilege BuildImpl()
            {
                if (Origin != null)
                {
                    // If a nested builder exists, its result is built, stored back into the value
                    // field and passed to Copy; otherwise the stored value is used. An empty value
                    // lets Copy keep the origin's value.
                    return Origin.Copy(keyword,valueBuilder != null ? value = valueBuilder.Build() : value, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                    RSEmit emitter = RSEmit.Instance;
                        // Same value choice as above. The emitter validates the members, and a
                        // resulting ArgumentNullException becomes the builder's missing-member
                        // exception.
                        return emitter.ObjectPrivilege(keyword,valueBuilder != null ? value = valueBuilder.Build() : value);
                }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
}
}
