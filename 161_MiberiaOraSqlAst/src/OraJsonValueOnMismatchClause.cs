/*
 * Immutable syntax-tree node with four children: an ignore/error/null keyword, an ON keyword, a
 * mismatch keyword and an optional values child. GetSlot presents them to tree walkers in that
 * order, and the nested Serializer writes them in the same order. The internal constructors reject
 * null required children, while the protected and error-node constructors used by NodeFactory and
 * the Serializer skip that check. Copy, Replace and the nested Builder all produce a new node
 * through OraEmit. The Builder can hold the values child either as a finished node or as a nested
 * builder, which is built when the outer builder is built.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Ora.Sql.Ast
{
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames")]
    public class OraJsonValueOnMismatchClause : OraCompound
    {
        /// <summary>
        /// Required child in slot 0, and the first member MemberValidation checks. Apart from
        /// Values, it is the only child Copy and the Builder can swap.
        /// </summary>
        public readonly Miberia.Ora.Sql.Ast.OraIgnoreErrorNullKeyword IgnoreOrErrorOrNull;
        /// <summary>
        /// Required. Copy and the Builder always reuse this existing node.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword On;
        /// <summary>
        /// Required. Like On, it is always kept unchanged by Copy and the Builder.
        /// </summary>
        public readonly Miberia.Ora.Sql.Ast.OraKeyword Mismatch;
        /// <summary>
        /// Optional child in slot 3. When filling the slot or serializing, the work is handed to
        /// the Option itself.
        /// </summary>
        public readonly Option<Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchValues> Values;

        public const string NodeName = "JsonValueOnMismatchClause";

        /// <summary>
        /// Validating constructor. A constructor initializer can't contain statements, so
        /// MemberValidation runs inside the ternary. It either throws or returns true, so
        /// ignoreOrErrorOrNull is always passed through. The trailing 0 selects the non-validating
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonValueOnMismatchClause(Miberia.Ora.Sql.Ast.OraIgnoreErrorNullKeyword ignoreOrErrorOrNull, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.Ora.Sql.Ast.OraKeyword mismatch, Option<Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchValues> values) : this(MemberValidation(ignoreOrErrorOrNull, on, mismatch) ? ignoreOrErrorOrNull : null, on, mismatch, values, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.Ora.Sql.Ast.OraIgnoreErrorNullKeyword ignoreOrErrorOrNull, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.Ora.Sql.Ast.OraKeyword mismatch)
        {
            // Tests members in order and names only the first null one; for example, when On and
            // Mismatch are both null, only On is reported. Values is not checked.
            string argumentName = ignoreOrErrorOrNull == null ? nameof(IgnoreOrErrorOrNull) : on == null ? nameof(On) : mismatch == null ? nameof(Mismatch) : null;
            if (argumentName != null)
                throw new ArgumentNullException(argumentName, "OraJsonValueOnMismatchClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Non-validating constructor, selected by the unused __filler argument. It assigns the
        /// children without checks, and the Serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonValueOnMismatchClause(Miberia.Ora.Sql.Ast.OraIgnoreErrorNullKeyword ignoreOrErrorOrNull, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.Ora.Sql.Ast.OraKeyword mismatch, Option<Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchValues> values, int __filler) : base(0)
        {
            this.IgnoreOrErrorOrNull = ignoreOrErrorOrNull;
            this.On = on;
            this.Mismatch = mismatch;
            this.Values = values;
        }

        [ExcludeFromCodeCoverage]
        internal OraJsonValueOnMismatchClause(Miberia.Ora.Sql.Ast.OraIgnoreErrorNullKeyword ignoreOrErrorOrNull, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.Ora.Sql.Ast.OraKeyword mismatch, Option<Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchValues> values, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(ignoreOrErrorOrNull, on, mismatch) ? ignoreOrErrorOrNull : null, on, mismatch, values)
        {
        }

        /// <summary>
        /// Passing false to the base marks a well-formed node that keeps its source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonValueOnMismatchClause(ref LocationInfo locationInfo, Miberia.Ora.Sql.Ast.OraIgnoreErrorNullKeyword ignoreOrErrorOrNull, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.Ora.Sql.Ast.OraKeyword mismatch, Option<Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchValues> values) : base(ref locationInfo, false)
        {
            this.IgnoreOrErrorOrNull = ignoreOrErrorOrNull;
            this.On = on;
            this.Mismatch = mismatch;
            this.Values = values;
        }

        [ExcludeFromCodeCoverage]
        protected OraJsonValueOnMismatchClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraJsonValueOnMismatchClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory: the base flag is true and all children stay
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraJsonValueOnMismatchClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraJsonValueOnMismatchClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.JsonValueOnMismatchClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The 0 to 3 order must match SlotCount, WriteChildren and CreateObject. Any other
            // index throws ArgumentException.
            switch (index)
            {
            case 0: return slot.Fill(this.IgnoreOrErrorOrNull);
            case 1: return slot.Fill(this.On);
            case 2: return slot.Fill(this.Mismatch);
            case 3: return this.Values.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraJsonValueOnMismatchClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraJsonValueOnMismatchClause, Builder>
        {
            protected override OraJsonValueOnMismatchClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraJsonValueOnMismatchClause(ref location);
            }

            protected override OraJsonValueOnMismatchClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraJsonValueOnMismatchClause(text);
            }

            public override Builder CreateBuilder(OraJsonValueOnMismatchClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraJsonValueOnMismatchClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// This write order is the read order of CreateObject. Changing one without the other
            /// breaks reading of data written under this Key.
            /// </summary>
            protected override void WriteChildren(OraJsonValueOnMismatchClause node, SerializerContext ctx)
            {
                ctx.Write(node.IgnoreOrErrorOrNull);
                ctx.Write(node.On);
                ctx.Write(node.Mismatch);
                node.Values.Serialize(ctx);
            }

            protected override OraJsonValueOnMismatchClause CreateObject(SerializerContext ctx)
            {
                return new OraJsonValueOnMismatchClause((Miberia.Ora.Sql.Ast.OraIgnoreErrorNullKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.Ora.Sql.Ast.OraKeyword)ctx.Read(), Option<Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchValues>.Read(ctx), 0);
            }
        }

        const long uniqueKey = 639276723779767767L;

        /// <summary>
        /// Null or default arguments keep this node's children. A supplied Option replaces Values
        /// even when it is empty. On and Mismatch always come from this node, and passing null
        /// can't clear IgnoreOrErrorOrNull. The result is passed to TrackCopy before it is
        /// returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraJsonValueOnMismatchClause Copy(Miberia.Ora.Sql.Ast.OraIgnoreErrorNullKeyword ignoreOrErrorOrNull = null, Option<Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchValues>? values = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateJsonValueOnMismatchClause(ignoreOrErrorOrNull ?? IgnoreOrErrorOrNull, On, Mismatch, values.HasValue ? values.Value : Values);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to every child, including the optional Values, and builds a
        /// new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateJsonValueOnMismatchClause(ctx.Apply(IgnoreOrErrorOrNull), ctx.Apply(On), ctx.Apply(Mismatch), ctx.Apply(Values));

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraJsonValueOnMismatchClause>
        {
            private Miberia.Ora.Sql.Ast.OraIgnoreErrorNullKeyword ignoreOrErrorOrNull;
            /// <summary>
            /// Holds either a finished Values node or a nested builder for it. When both exist,
            /// BuildImpl prefers the nested builder's output.
            /// </summary>
            private Member<Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchValues> values;

            /// <summary>
            /// Copies the origin's IgnoreOrErrorOrNull and, when present, its Values node. The
            /// values member is assigned directly rather than through the Values setter.
            /// </summary>
            public Builder(OraJsonValueOnMismatchClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    ignoreOrErrorOrNull = origin.IgnoreOrErrorOrNull;
                    if (origin.Values.HasValue)
                        this.values.Value = origin.Values.Value;
                }
            }

            public override int TypeId => OraConstants.JsonValueOnMismatchClause;

            public Miberia.Ora.Sql.Ast.OraIgnoreErrorNullKeyword IgnoreOrErrorOrNull
            {
                get => ignoreOrErrorOrNull;
                set
                {
                    // Null is refused only for a builder without an origin. With an origin, null
                    // makes Copy keep the origin's keyword.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), $"{nameof(IgnoreOrErrorOrNull)} value can't be null.");
                    this.ignoreOrErrorOrNull = value;
                    SetModified();
                }
            }

            public Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchValues Values
            {
                get => values.Value;
                set => values.SetValue(value, this);
            }

            /// <summary>
            /// Obtains a nested builder for Values through the given factory, passing the values
            /// member by reference so the nested builder is stored there.
            /// </summary>
            public TBuilder GetValuesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchValues => ((IBaseBuilder)this).GetBuilder(factory, ref values);
            public Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchValues.Builder GetValuesBuilder() => GetValuesBuilder(Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchValues.Factory);
            public void SetValuesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchValues => values.SetBuilder(builder, this);
            /// <summary>
            /// Returns a proxy that reaches this builder's values field by reference, so reads and
            /// writes through the proxy act on this builder's own member.
            /// </summary>
            public MemberProxy<Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchValues> GetValuesSlot() => CreateMemberProxy<Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchClause.Builder, Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchValues>(this, (Miberia.Ora.Sql.Ast.OraJsonValueOnMismatchClause.Builder builder) => ref builder.values);
            protected override OraJsonValueOnMismatchClause BuildImpl()
            {
                // With an origin, Values is always passed to Copy wrapped by Option.New: either
                // the nested builder's result or the stored node. Copy therefore never falls back
                // to the origin's Values by itself, while On and Mismatch come from the origin.
                if (Origin != null)
                    return Origin.Copy(ignoreOrErrorOrNull, Option.New(values.Builder?.Build() ?? values.Value), CopyTrackerToken);

                try
                {
                    // Without an origin, any nested values builder is built first, and OraEmit
                    // then creates the node with the builder's Comments. An ArgumentNullException
                    // from a missing member is rethrown through GetMissingMemberException.
                    return OraEmit.Instance.JsonValueOnMismatchClause(ignoreOrErrorOrNull, values.Builder?.Build() ?? values.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
