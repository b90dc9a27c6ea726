/*
 * Represents a DB2 clause as an immutable syntax-tree node with six children: a FEDERATED keyword,
 * the SqlState keyword, an optional Value keyword, a string expression, an optional SqlCode
 * keyword and a comma-separated sequence of expressions. Nodes come from validating constructors,
 * from Copy and Replace (both through Db2Emit), from the nested Builder, or from the Serializer
 * reading them back. GetSlot, the Serializer's write order and its read order all list the
 * children in the same sequence, so the three must stay aligned. Error nodes carry only a location
 * or raw text and assign no child fields.
 */
namespace Miberia.DB2.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class Db2SpecificContinueValue : Db2Compound
    {
        public readonly Db2Keyword FEDERATED;
        public readonly SqlKeyword SqlState;
        /// <summary>
        /// Empty when the optional keyword is absent; Copy and the Builder handle its presence as a
        /// bool? flag rather than as the keyword itself.
        /// </summary>
        public readonly Option<SqlKeyword> Value;
        public readonly SqlExpr StringConst;
        public readonly Option<SqlKeyword> SqlCode;
        /// <summary>
        /// Required list of expressions separated by commas; MemberValidation rejects a null
        /// sequence.
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> IntegerConstant;
        public const string NodeName = "SpecificContinueValue";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key, which identifies this node type among the exported
        /// serializers.
        /// </summary>
        private const long uniqueKey = 639276723740476867L;

        /// <summary>
        /// Validates first: MemberValidation runs inside the constructor initializer, before the
        /// base constructor, and throws on a required null. It can only return true, so the ternary
        /// always passes fEDERATED through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2SpecificContinueValue(Db2Keyword fEDERATED, SqlKeyword sqlState, Option<SqlKeyword> value, SqlExpr stringConst, Option<SqlKeyword> sqlCode, Sequence<SqlExpr, SqlComma> integerConstant)
            : this(MemberValidation(fEDERATED, sqlState, stringConst, integerConstant) ? fEDERATED : null, sqlState, value, stringConst, sqlCode, integerConstant, 0)
        {
        }

        /// <summary>
        /// Checks the required children in declaration order and names only the first null one. For
        /// example, with sqlState and stringConst both null, the exception names SqlState. The two
        /// Option parameters are not checked. Returning bool lets the check sit inside a
        /// constructor initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword fEDERATED, SqlKeyword sqlState, SqlExpr stringConst, Sequence<SqlExpr, SqlComma> integerConstant)
        {
            string missingMember = fEDERATED is null ? "FEDERATED"
                : sqlState is null ? "SqlState"
                : stringConst is null ? "StringConst"
                : integerConstant is null ? "IntegerConstant"
                : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "Db2SpecificContinueValue must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unvalidated constructor that only assigns the fields. The int __filler parameter exists
        /// only to give it a signature distinct from the internal overload, and callers pass 0. The
        /// Serializer reaches this overload, so nodes that are read back skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2SpecificContinueValue(Db2Keyword fEDERATED, SqlKeyword sqlState, Option<SqlKeyword> value, SqlExpr stringConst, Option<SqlKeyword> sqlCode, Sequence<SqlExpr, SqlComma> integerConstant, int __filler)
            : base(0)
        {
            FEDERATED = fEDERATED;
            SqlState = sqlState;
            Value = value;
            StringConst = stringConst;
            SqlCode = sqlCode;
            IntegerConstant = integerConstant;
        }

        /// <summary>
        /// Same validation as the plain overload, then forwards the location to the protected
        /// constructor, which marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2SpecificContinueValue(Db2Keyword fEDERATED, SqlKeyword sqlState, Option<SqlKeyword> value, SqlExpr stringConst, Option<SqlKeyword> sqlCode, Sequence<SqlExpr, SqlComma> integerConstant, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fEDERATED, sqlState, stringConst, integerConstant) ? fEDERATED : null, sqlState, value, stringConst, sqlCode, integerConstant)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2SpecificContinueValue(ref LocationInfo locationInfo, Db2Keyword fEDERATED, SqlKeyword sqlState, Option<SqlKeyword> value, SqlExpr stringConst, Option<SqlKeyword> sqlCode, Sequence<SqlExpr, SqlComma> integerConstant)
            : base(ref locationInfo, false)
        {
            FEDERATED = fEDERATED;
            SqlState = sqlState;
            Value = value;
            StringConst = stringConst;
            SqlCode = sqlCode;
            IntegerConstant = integerConstant;
        }

        [ExcludeFromCodeCoverage]
        protected Db2SpecificContinueValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; no child fields are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2SpecificContinueValue(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node: passes isError true to the base and assigns no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2SpecificContinueValue(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2SpecificContinueValue(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.SpecificContinueValue;

        /// <summary>
        /// Maps indexes 0 to 5 to the children in field order. The optional children and the
        /// sequence fill the slot themselves, so each type handles its own absent or list case. Any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)FEDERATED);
                case 1:
                    return slot.Fill((Atom)SqlState);
                case 2:
                    return Value.Fill(ref slot);
                case 3:
                    return slot.Fill((ICompound)StringConst);
                case 4:
                    return SqlCode.Fill(ref slot);
                case 5:
                    return IntegerConstant.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2SpecificContinueValue, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// FEDERATED and SqlState are always carried over unchanged. For value and sqlCode, null
        /// keeps the current option, true inserts the matching keyword, and false empties it. For
        /// example, Copy(value: false) on a node holding VALUE yields one without it and everything
        /// else unchanged. A null stringConst or integerConstant keeps the current child. TrackCopy
        /// then records the copy under the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2SpecificContinueValue Copy(bool? value = default, SqlExpr stringConst = null, bool? sqlCode = default, Sequence<SqlExpr, SqlComma> integerConstant = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2SpecificContinueValue copy = Db2Emit.Instance.CreateSpecificContinueValue(
                FEDERATED,
                SqlState,
                value.HasValue
                    ? value.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Value : Option.Empty
                    : Value,
                stringConst ?? StringConst,
                sqlCode.HasValue
                    ? sqlCode.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.SqlCode : Option.Empty
                    : SqlCode,
                integerConstant ?? IntegerConstant);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with every child, the optional ones included, passed through the
        /// replacer context in the same child order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateSpecificContinueValue(
                ctx.Apply<Db2Keyword>(FEDERATED),
                ctx.Apply<SqlKeyword>(SqlState),
                ctx.Apply<SqlKeyword>(Value),
                ctx.Apply<SqlExpr>(StringConst),
                ctx.Apply<SqlKeyword>(SqlCode),
                ctx.Apply<SqlExpr, SqlComma>(IntegerConstant));
        }

        /// <summary>
        /// Supplies the error-node and builder creation hooks used by the shared Factory type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2SpecificContinueValue, Builder>
        {
            protected override Db2SpecificContinueValue CreateErrorNode(ref LocationInfo location)
            {
                return new Db2SpecificContinueValue(ref location);
            }

            protected override Db2SpecificContinueValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2SpecificContinueValue(text);
            }

            public override Builder CreateBuilder(Db2SpecificContinueValue node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so that MEF composition can discover it; Key ties it
        /// to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2SpecificContinueValue>
        {
            public override long Key => Db2SpecificContinueValue.uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject. Swapping any two children
            /// would make stored nodes read back with the wrong children.
            /// </summary>
            protected override void WriteChildren(Db2SpecificContinueValue node, SerializerContext ctx)
            {
                ctx.Write<Db2Keyword>(node.FEDERATED);
                ctx.Write<SqlKeyword>(node.SqlState);
                node.Value.Serialize(ctx);
                ctx.Write<SqlExpr>(node.StringConst);
                node.SqlCode.Serialize(ctx);
                node.IntegerConstant.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children in write order and passes 0 to reach the unvalidated constructor.
            /// </summary>
            protected override Db2SpecificContinueValue CreateObject(SerializerContext ctx)
            {
                return new Db2SpecificContinueValue(
                    (Db2Keyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlExpr)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    Sequence<SqlExpr, SqlComma>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. It holds the optional keywords as bool? flags and
        /// StringConst as a member that may carry either a value or a nested builder.
        /// IntegerConstant is kept as a plain sequence or as a lazily created sequence builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2SpecificContinueValue>
        {
            private bool? value;
            private BaseBuilder.Member<SqlExpr> stringConst;
            private bool? sqlCode;
            private Sequence<SqlExpr, SqlComma> integerConstant;
            private SequenceBuilder<SqlExpr, SqlComma> integerConstantBuilder;

            public Builder(Db2SpecificContinueValue origin = null)
                : base(origin)
            {
                // An absent option leaves its flag null, which Copy reads as "keep the origin's
                // option"; a present one sets the flag to true.
                if (origin is not null)
                {
                    if (origin.Value.HasValue)
                    {
                        value = origin.Value.HasValue;
                    }

                    stringConst.Value = origin.StringConst;
                    if (origin.SqlCode.HasValue)
                    {
                        sqlCode = origin.SqlCode.HasValue;
                    }

                    integerConstant = origin.IntegerConstant;
                }
            }

            public override int TypeId => Db2Constants.SpecificContinueValue;

            public bool? Value
            {
                get => value;
                set
                {
                    this.value = value;
                    SetModified();
                }
            }

            public SqlExpr StringConst
            {
                get => stringConst.Value;
                // Null is rejected here because StringConst is a required child.
                set => stringConst.SetValue(value ?? throw new ArgumentNullException("value", "StringConst value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder for StringConst, made with the given factory through the
            /// shared member mechanism, so the child can be edited in place.
            /// </summary>
            public TBuilder GetStringConstBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref stringConst);
            }

            public void SetStringConstBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                stringConst.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetStringConstSlot()
            {
                // The proxy reaches the field by reference, so edits through it change this
                // builder's stringConst member directly.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.stringConst);
            }

            public bool? SqlCode
            {
                get => sqlCode;
                set
                {
                    sqlCode = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Created on first access from the current sequence; once it exists, BuildImpl uses
            /// its Build result instead of integerConstant.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> IntegerConstantBuilder =>
                integerConstantBuilder ?? (integerConstantBuilder = CreateSequenceBuilder<SqlExpr, SqlComma>(integerConstant));

            public Sequence<SqlExpr, SqlComma> IntegerConstant
            {
                get => integerConstant;
                set
                {
                    integerConstant = value;
                    SetModified();
                    // Drops any existing sequence builder, so BuildImpl uses the sequence that was
                    // just assigned.
                    integerConstantBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the node is built through Copy, so null flags keep the origin's
            /// options and FEDERATED and SqlState come from the origin. Without an origin, Db2Emit
            /// builds the node from the builder's parts plus Comments. A missing required child
            /// surfaces there as ArgumentNullException and is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override Db2SpecificContinueValue BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(value, stringConst.GetValue(), sqlCode, integerConstantBuilder?.Build() ?? integerConstant, CopyTrackerToken);
                }

                try
                {
                    return Db2Emit.Instance.SpecificContinueValue(stringConst.GetValue(), value, sqlCode, integerConstantBuilder?.Build() ?? integerConstant, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
