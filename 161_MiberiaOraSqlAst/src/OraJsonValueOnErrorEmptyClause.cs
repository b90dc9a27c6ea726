/*
 * Immutable syntax-tree node with four children: an error/null/default keyword, an optional
 * literal, an ON keyword and an empty/error keyword. GetSlot exposes them to tree walkers in that
 * order, and the nested Serializer writes them in the same order. The internal constructors reject
 * null required children, while the protected constructors and the error-node constructors used by
 * NodeFactory skip that check. Copy, Replace and the nested Builder never mutate a node; they
 * produce a new one through OraEmit. The Builder either rebuilds from an existing node or builds a
 * fresh one, and turns a missing-member ArgumentNullException into the framework's missing-member
 * error.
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
    public class OraJsonValueOnErrorEmptyClause : OraCompound
    {
        /// <summary>
        /// Required child in slot 0, and the first member MemberValidation checks.
        /// </summary>
        public readonly Miberia.Ora.Sql.Ast.OraErrorNullDefaultKeyword ErrorNullDefault;
        /// <summary>
        /// Optional child in slot 1. When filling the slot or serializing, the work is handed to
        /// the Option itself rather than to slot.Fill or ctx.Write.
        /// </summary>
        public readonly Option<Miberia.AnsiSql.AST.SqlLiteral> Literal;
        /// <summary>
        /// Required, but neither Copy nor the Builder takes a new value for it, so rebuilding from
        /// an existing node always keeps this same keyword node.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword On;
        /// <summary>
        /// Required. Copy and the Builder handle this child as an EmptyErrorKeyword kind value and
        /// recreate the keyword node from that kind.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlEmptyErrorKeyword EmptyErrorKeyword;

        public const string NodeName = "JsonValueOnErrorEmptyClause";

        /// <summary>
        /// Validating constructor without a location. A constructor initializer can't hold
        /// statements, so MemberValidation runs inside the ternary. It either throws or returns
        /// true, so errorNullDefault is always forwarded unchanged. The trailing 0 only selects the
        /// non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonValueOnErrorEmptyClause(Miberia.Ora.Sql.Ast.OraErrorNullDefaultKeyword errorNullDefault, Option<Miberia.AnsiSql.AST.SqlLiteral> literal, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlEmptyErrorKeyword emptyErrorKeyword) : this(MemberValidation(errorNullDefault, on, emptyErrorKeyword) ? errorNullDefault : null, literal, on, emptyErrorKeyword, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.Ora.Sql.Ast.OraErrorNullDefaultKeyword errorNullDefault, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlEmptyErrorKeyword emptyErrorKeyword)
        {
            // Checks members in order and reports only the first null one; for example, when
            // ErrorNullDefault and On are both null, only ErrorNullDefault is named. Literal is
            // not checked.
            string argumentName = errorNullDefault == null ? nameof(ErrorNullDefault) : on == null ? nameof(On) : emptyErrorKeyword == null ? nameof(EmptyErrorKeyword) : null;
            if (argumentName != null)
                throw new ArgumentNullException(argumentName, "OraJsonValueOnErrorEmptyClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Non-validating constructor, selected by the unused __filler argument. The Serializer
        /// uses it, so deserialized nodes are never null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonValueOnErrorEmptyClause(Miberia.Ora.Sql.Ast.OraErrorNullDefaultKeyword errorNullDefault, Option<Miberia.AnsiSql.AST.SqlLiteral> literal, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlEmptyErrorKeyword emptyErrorKeyword, int __filler) : base(0)
        {
            this.ErrorNullDefault = errorNullDefault;
            this.Literal = literal;
            this.On = on;
            this.EmptyErrorKeyword = emptyErrorKeyword;
        }

        /// <summary>
        /// Runs the same validation as the constructor above, but the node keeps the given source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraJsonValueOnErrorEmptyClause(Miberia.Ora.Sql.Ast.OraErrorNullDefaultKeyword errorNullDefault, Option<Miberia.AnsiSql.AST.SqlLiteral> literal, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlEmptyErrorKeyword emptyErrorKeyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(errorNullDefault, on, emptyErrorKeyword) ? errorNullDefault : null, literal, on, emptyErrorKeyword)
        {
        }

        /// <summary>
        /// Passes false as the base error flag, marking a well-formed node. The constructors below
        /// leave all four children unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraJsonValueOnErrorEmptyClause(ref LocationInfo locationInfo, Miberia.Ora.Sql.Ast.OraErrorNullDefaultKeyword errorNullDefault, Option<Miberia.AnsiSql.AST.SqlLiteral> literal, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlEmptyErrorKeyword emptyErrorKeyword) : base(ref locationInfo, false)
        {
            this.ErrorNullDefault = errorNullDefault;
            this.Literal = literal;
            this.On = on;
            this.EmptyErrorKeyword = emptyErrorKeyword;
        }

        [ExcludeFromCodeCoverage]
        protected OraJsonValueOnErrorEmptyClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraJsonValueOnErrorEmptyClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraJsonValueOnErrorEmptyClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraJsonValueOnErrorEmptyClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.JsonValueOnErrorEmptyClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow member order and must stay in step with SlotCount, WriteChildren
            // and CreateObject. Any index outside 0 to 3 throws ArgumentException.
            switch (index)
            {
            case 0: return slot.Fill(this.ErrorNullDefault);
            case 1: return this.Literal.Fill(ref slot);
            case 2: return slot.Fill(this.On);
            case 3: return slot.Fill(this.EmptyErrorKeyword);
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
        public static Factory<OraJsonValueOnErrorEmptyClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraJsonValueOnErrorEmptyClause, Builder>
        {
            protected override OraJsonValueOnErrorEmptyClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraJsonValueOnErrorEmptyClause(ref location);
            }

            protected override OraJsonValueOnErrorEmptyClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraJsonValueOnErrorEmptyClause(text);
            }

            public override Builder CreateBuilder(OraJsonValueOnErrorEmptyClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Registered as an exported ISerializerDelegate and identified by Key. The write order in
        /// WriteChildren must match the read order in CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraJsonValueOnErrorEmptyClause>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraJsonValueOnErrorEmptyClause node, SerializerContext ctx)
            {
                ctx.Write(node.ErrorNullDefault);
                node.Literal.Serialize(ctx);
                ctx.Write(node.On);
                ctx.Write(node.EmptyErrorKeyword);
            }

            protected override OraJsonValueOnErrorEmptyClause CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them and uses the
                // non-validating constructor, so no null check runs here.
                return new OraJsonValueOnErrorEmptyClause((Miberia.Ora.Sql.Ast.OraErrorNullDefaultKeyword)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlLiteral>.Read(ctx), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlEmptyErrorKeyword)ctx.Read(), 0);
            }
        }

        const long uniqueKey = 639276723779765335L;

        /// <summary>
        /// Each argument left at null or default keeps this node's child. A supplied Option
        /// replaces Literal even when it is empty, and a supplied kind recreates the empty/error
        /// keyword through SqlEmit. On can't be changed here, and passing null can't clear
        /// ErrorNullDefault. The new node is registered with TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraJsonValueOnErrorEmptyClause Copy(Miberia.Ora.Sql.Ast.OraErrorNullDefaultKeyword errorNullDefault = null, Option<Miberia.AnsiSql.AST.SqlLiteral>? literal = default, Miberia.AnsiSql.AST.EmptyErrorKeyword? emptyErrorKeyword = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateJsonValueOnErrorEmptyClause(errorNullDefault ?? ErrorNullDefault, literal.HasValue ? literal.Value : Literal, On, emptyErrorKeyword.HasValue
                ? Miberia.AnsiSql.AST.SqlEmit.Instance.EmptyErrorKeyword(emptyErrorKeyword.Value, default)
                : EmptyErrorKeyword);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to every child, including the optional Literal, and builds
        /// a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateJsonValueOnErrorEmptyClause(ctx.Apply(ErrorNullDefault), ctx.Apply(Literal), ctx.Apply(On), ctx.Apply(EmptyErrorKeyword));

        /// <summary>
        /// Holds the editable members. On is not held at all, and the empty/error keyword is stored
        /// as its kind value, so a builder without an origin starts with that type's default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraJsonValueOnErrorEmptyClause>
        {
            private Miberia.Ora.Sql.Ast.OraErrorNullDefaultKeyword errorNullDefault;
            private Miberia.AnsiSql.AST.SqlLiteral literal;
            private Miberia.AnsiSql.AST.EmptyErrorKeyword emptyErrorKeyword;

            public Builder(OraJsonValueOnErrorEmptyClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    errorNullDefault = origin.ErrorNullDefault;
                    if (origin.Literal.HasValue)
                        this.literal = origin.Literal.Value;
                    // Only the kind of the existing keyword node is kept; BuildImpl later creates
                    // a keyword node from it.
                    emptyErrorKeyword = (EmptyErrorKeyword)origin.EmptyErrorKeyword.Kind;
                }
            }

            public override int TypeId => OraConstants.JsonValueOnErrorEmptyClause;

            public Miberia.Ora.Sql.Ast.OraErrorNullDefaultKeyword ErrorNullDefault
            {
                get => errorNullDefault;
                set
                {
                    // Null is refused only for a builder without an origin. With an origin, a null
                    // value makes Copy keep the origin's keyword.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), $"{nameof(ErrorNullDefault)} value can't be null.");
                    this.errorNullDefault = value;
                    SetModified();
                }
            }

            public Miberia.AnsiSql.AST.SqlLiteral Literal
            {
                get => literal;
                set
                {
                    this.literal = value;
                    SetModified();
                }
            }

            public Miberia.AnsiSql.AST.EmptyErrorKeyword EmptyErrorKeyword
            {
                get => emptyErrorKeyword;
                set
                {
                    this.emptyErrorKeyword = value;
                    SetModified();
                }
            }

            protected override OraJsonValueOnErrorEmptyClause BuildImpl()
            {
                // With an origin, Copy keeps On and recreates the empty/error keyword from the
                // stored kind on every build, even when EmptyErrorKeyword was never set.
                if (Origin != null)
                    return Origin.Copy(errorNullDefault, (Option<Miberia.AnsiSql.AST.SqlLiteral>)literal, emptyErrorKeyword, CopyTrackerToken);

                try
                {
                    // Without an origin, OraEmit creates the node together with the builder's
                    // Comments. A null required member surfaces as ArgumentNullException and is
                    // rethrown through GetMissingMemberException.
                    return OraEmit.Instance.JsonValueOnErrorEmptyClause(errorNullDefault, emptyErrorKeyword, literal, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
