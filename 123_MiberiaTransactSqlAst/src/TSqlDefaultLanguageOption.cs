/*
 * Represents a parsed DEFAULT_LANGUAGE = option as an immutable syntax node whose value is a
 * Choice holding either a literal or a name. The internal constructors reject a null keyword, a
 * null operator or a Choice that holds nothing, then chain to protected constructors that store
 * the fields. GetSlot and the nested Serializer hand the Choice its own slot filling and its own
 * serialization, so whichever alternative it holds goes through. Copy treats a null keyword or a
 * Choice of kind None as "keep the current child". The nested Builder can edit the value directly
 * or through a lazily made ChoiceBuilder, and that ChoiceBuilder's result wins at build time.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql;

namespace Miberia.Transact.Sql.Ast
{
    /// DEFAULT_LANGUAGE = lcid | [ N ]'language'
    /// DefaultLanguageOption = TSqlDefaultLanguageKeyword, SqlOperator.Equal, Choice<SqlLiteralExpr, SqlName> [ Comments ]
    public class TSqlDefaultLanguageOption : TSqlCompound, ITSqlOptionSpec
    {
        public const string NodeName = "DefaultLanguageOption";
        /// <summary>
        /// All children are readonly; any change produces a new node through Copy, Replace or the
        /// Builder.
        /// </summary>
        public readonly TSqlDefaultLanguageKeyword Keyword;
        public readonly SqlOperator Equal;
        public readonly Choice<SqlLiteralExpr, SqlName> Value;
        /// <remarks/>
        [DebuggerStepThrough][ExcludeFromCodeCoverage]
        internal TSqlDefaultLanguageOption(TSqlDefaultLanguageKeyword keyword, SqlOperator equal, Choice<SqlLiteralExpr, SqlName> value) : this(MemberValidation(keyword, equal, value) ? keyword : null, equal, value, 0)
        {
        }

        /// <remarks/>
        [DebuggerStepThrough][ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlDefaultLanguageKeyword keyword, SqlOperator equal, Choice<SqlLiteralExpr, SqlName> value)
        {
            // The Choice is checked through its held Value, so a Choice with no alternative fails
            // just like a null child; with Equal and the value both missing, only Equal is named.
            string paramName = keyword == null ? "Keyword" : (equal == null ? "Equal" : (value.Value == null ? "Value" : null));
            if (paramName != null) throw new System.ArgumentNullException(paramName, "TSqlDefaultLanguageOption must not contain null members.");
            // The true result only lets this check run inside the constructor initializer's
            // conditional; any failure has already thrown.
            return true;
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TSqlDefaultLanguageOption(TSqlDefaultLanguageKeyword keyword, SqlOperator equal, Choice<SqlLiteralExpr, SqlName> value, int __filler) : base(0)
        {
            // This overload performs no validation, and its int __filler argument only separates
            // it from the checking overload; the Serializer calls it directly.
            Keyword = keyword;
            Equal = equal;
            Value = value;
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        internal TSqlDefaultLanguageOption(TSqlDefaultLanguageKeyword keyword, SqlOperator equal, Choice<SqlLiteralExpr, SqlName> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword, equal, value) ? keyword : null, equal, value
        )
        {
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TSqlDefaultLanguageOption(ref LocationInfo locationInfo, TSqlDefaultLanguageKeyword keyword, SqlOperator equal, Choice<SqlLiteralExpr, SqlName> value) : base(ref locationInfo, false)
        {
            // Stores the children on the location-carrying path; false marks the node as not being
            // an error node.
            Keyword = keyword;
            Equal = equal;
            Value = value;
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TSqlDefaultLanguageOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <remarks/>
        [DebuggerStepThrough()]
        [ExcludeFromCodeCoverage]
        protected internal TSqlDefaultLanguageOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected internal TSqlDefaultLanguageOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <remarks/>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TSqlDefaultLanguageOption(PlainAtom node) : base(node)
        {
        }

        /// <remarks/>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            [DebuggerStepThrough()]
            get
            {
                // Builder.TypeId returns the same constant.
                return TSqlConstants.DefaultLanguageOption;
            }
        }

        /// <remarks/>
        [DebuggerStepThrough()]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots 0 and 1 are Keyword and Equal; slot 2 is filled by the Choice with whichever
            // alternative it holds, and any index outside 0 to 2 throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Keyword);
                case 1:
                    return slot.Fill(Equal);
                case 2:
                    return Value.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <remarks/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            [DebuggerStepThrough()]
            get
            {
                // Must match the three indexes GetSlot accepts.
                return 3;
            }
        }

        /// <remarks/>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlDefaultLanguageOption, TSqlDefaultLanguageOption.Builder>
        {
            /// <remarks/>
            [DebuggerStepThrough][ExcludeFromCodeCoverage]
            protected override TSqlDefaultLanguageOption CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes are made by constructors that assign no children, so Keyword, Equal
                // and Value keep their default values.
                return new TSqlDefaultLanguageOption(ref location);
            }

            /// <remarks/>
            [DebuggerStepThrough][ExcludeFromCodeCoverage]
            protected override TSqlDefaultLanguageOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDefaultLanguageOption(text);
            }

            /// <remarks/>
            [DebuggerStepThrough()]
            public override Builder CreateBuilder(TSqlDefaultLanguageOption node)
            {
                // A builder created from a node copies that node when built.
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlDefaultLanguageOption, TSqlDefaultLanguageOption.Builder> Factory
        {
            [DebuggerStepThrough]
            get
            {
                // Created on first access and kept in the static factory field afterwards.
                return TSqlDefaultLanguageOption.factory ?? (TSqlDefaultLanguageOption.factory = new NodeFactory());
            }
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        public TSqlDefaultLanguageOption Copy(TSqlDefaultLanguageKeyword keyword = null, Choice<SqlLiteralExpr, SqlName> value = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null keyword keeps the current one, and a value whose Kind is ChoiceKind.None
            // keeps the current Value, while Equal is always reused; so Copy(value: v) changes
            // only the language value.
            TSqlDefaultLanguageOption result = TSqlEmit.Instance.CreateDefaultLanguageOption(keyword == null ? this.Keyword : keyword, Equal, value.Kind == ChoiceKind.None ? Value : value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The two-type Apply overload maps the Choice, and a new node is emitted from the
            // three results; this node is left unchanged.
            return TSqlEmit.Instance.CreateDefaultLanguageOption(ctx.Apply<TSqlDefaultLanguageKeyword>(Keyword), ctx.Apply<SqlOperator>(Equal), ctx.Apply<SqlLiteralExpr, SqlName>(Value));
        }

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlDefaultLanguageOption>
        {
            public override long Key
            {
                [DebuggerStepThrough]
                [ExcludeFromCodeCoverage]
                get
                {
                    // Returns the constant declared at the end of the class.
                    return uniqueKey;
                }
            }

            [DebuggerStepThrough]
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TSqlDefaultLanguageOption node, SerializerContext ctx)
            {
                ctx.Write<TSqlDefaultLanguageKeyword>(node.Keyword);
                ctx.Write<SqlOperator>(node.Equal);
                // The Choice serializes itself, and Choice.Read in CreateObject has to consume
                // exactly what this writes, as the third item after Keyword and Equal.
                node.Value.Serialize(ctx);
            }

            [DebuggerStepThrough]
            [ExcludeFromCodeCoverage]
            protected override TSqlDefaultLanguageOption CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the keyword, the operator and then the
                // Choice are read in the order they were written.
                return new TSqlDefaultLanguageOption((TSqlDefaultLanguageKeyword)ctx.Read(), (SqlOperator)ctx.Read(), Choice<SqlLiteralExpr, SqlName>.Read(ctx), 0);
            }
        }

        /// <remarks/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDefaultLanguageOption>
        {
            /// <remarks/>
            [DebuggerStepThrough()]
            public Builder(TSqlDefaultLanguageOption origin = null) : base(origin)
            {
                // With no origin, both keyword and value start empty and must be set before Build.
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                    this.value = origin.Value;
                }
            }

            /// <remarks/>
            public override int TypeId
            {
                [DebuggerStepThrough]
                get
                {
                    return TSqlConstants.DefaultLanguageOption;
                }
            }

            /// <remarks/>
            public TSqlDefaultLanguageKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                set
                {
                    // Null is refused only without an origin; with an origin, a null keyword makes
                    // Copy keep the origin's keyword.
                    if (this.Origin == null && value == null) throw new ArgumentNullException("value", "Keyword value can't be null.");
                    this.keyword = value;
                    this.SetModified();
                }
            }

            /// <remarks/>
            public ChoiceBuilder<SqlLiteralExpr, SqlName> ValueBuilder
            {
                [DebuggerStepThrough]
                get
                {
                    // Made on first access from the current value; later edits go through this
                    // builder until Value is assigned again.
                    return this.valueBuilder ?? (this.valueBuilder = this.CreateChoiceBuilder<SqlLiteralExpr, SqlName>(this.value));
                }
            }

            /// <remarks/>
            public Choice<SqlLiteralExpr, SqlName> Value
            {
                get
                {
                    return this.value;
                }
                set
                {
                    // An empty Choice is allowed when there is an origin, because Copy then keeps
                    // the origin's Value.
                    if (this.Origin == null && value.Value == null) throw new ArgumentNullException("value", "Value value can't be null.");
                    this.value = value;
                    this.SetModified();
                    // Drops any ChoiceBuilder so the value just assigned is not overwritten at
                    // build time by edits made to the previous one.
                    this.valueBuilder = null;
                }
            }

            /// <remarks/>
            [DebuggerStepThrough]
            protected override TSqlDefaultLanguageOption BuildImpl()
            {
                // Casting to object makes this a plain reference test, bypassing any overloaded
                // equality operator.
                if ((object)this.Origin != null)
                {
                    var ast = this.Origin;
                    var keyword = this.keyword;
                    // If a ChoiceBuilder was ever requested, its result replaces the stored value
                    // and is also saved back into the field; otherwise the stored value is used.
                    var value = this.valueBuilder != null ? this.value = this.valueBuilder.Build() : this.value;
                    // An existing node is copied, keeping its Equal child and passing the
                    // builder's copy tracker token.
                    return ast.Copy(keyword, value, this.CopyTrackerToken);
                }
                else
                    try
                    {
                        var parser = TSqlEmit.Instance;
                        var keyword = this.keyword;
                        var value = this.valueBuilder != null ? this.value = this.valueBuilder.Build() : this.value;
                        // A new node is emitted from the keyword, the value and the builder's
                        // comments only.
                        return parser.DefaultLanguageOption(keyword, value, this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // An ArgumentNullException from the emitter is rethrown as the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(e);
                    }
            }

            /// <remarks/>
            TSqlDefaultLanguageKeyword keyword;

            /// <remarks/>
            Choice<SqlLiteralExpr, SqlName> value;

            /// <remarks/>
            ChoiceBuilder<SqlLiteralExpr, SqlName> valueBuilder;
        }

        /// <summary>
        /// Serves as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723841942689L;
    }
}
