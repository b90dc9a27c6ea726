/*
 * Models a STRUCT data type node in the SQL syntax tree: a STRUCT keyword plus an optional struct
 * definition. The internal constructors reject a null keyword and then pass to protected
 * constructors that only assign fields; the error-node constructors leave both fields unset.
 * GetSlot exposes the two children by index, and the Serializer writes them in the same order that
 * CreateObject reads them back. Copy and Replace build new nodes through SqlEmit.Instance. The
 * nested Builder collects a definition, either as a value or as a child builder, and produces a
 * copy of its origin or a fresh node.
 */
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{

    [Category("Data Type")]
    [GrammarElement("STRUCT")]
    public class SqlStructType : SqlDataType
    {
        public readonly SqlKeyword Struct;
        /// <summary>
        /// Wrapped in an Option because the definition may be absent; slot filling and
        /// serialization both delegate to the Option rather than null-checking it here.
        /// </summary>
        public readonly Option<SqlStructDefinition> StructDefinition;

        public const string NodeName = "StructType";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key to identify this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723486554691L;
        override public SqlType Value => SqlType.Struct;

        public override string GetName(NameFormat format) => NodeName;

        /// <summary>
        /// Yields one empty string, unlike GetName, which returns NodeName.
        /// </summary>
        public override IEnumerable<string> Names { get { yield return string.Empty; } }

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards the
        /// keyword unchanged; the trailing 0 selects the non-validating protected overload.
        /// StructDefinition is not checked because an empty Option is a legal value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlStructType(SqlKeyword @struct, Option<SqlStructDefinition> structDefinition)
            : this(MemberValidation(@struct) ? @struct : null, structDefinition, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @struct)
        {
            // Only the keyword is required, so "Struct" is the only member name that can be
            // reported.
            string missing = @struct is null ? "Struct" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SqlStructType must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this constructor a signature distinct from the
        /// validating internal one, which lets the Serializer build nodes without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlStructType(SqlKeyword @struct, Option<SqlStructDefinition> structDefinition, int __filler) : base(0)
        {
            Struct = @struct;
            StructDefinition = structDefinition;
        }

        /// <summary>
        /// Same validation as the first constructor, but it records source location by passing
        /// locationInfo to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlStructType(SqlKeyword @struct, Option<SqlStructDefinition> structDefinition, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@struct) ? @struct : null, structDefinition)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlStructType(ref LocationInfo locationInfo, SqlKeyword @struct, Option<SqlStructDefinition> structDefinition)
            : base(ref locationInfo, false)
        {
            Struct = @struct;
            StructDefinition = structDefinition;
        }

        /// <summary>
        /// Leaves Struct and StructDefinition unassigned, so code handling error nodes must not
        /// assume either child is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlStructType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlStructType(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlStructType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlStructType(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.StructType;

        /// <summary>
        /// Index 0 is the keyword and index 1 the optional definition; this numbering must agree
        /// with SlotCount, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Struct);
            }
            if (index == 1)
            {
                // The Option fills the slot itself, so an absent definition is handled there
                // rather than by passing null.
                return StructDefinition.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlStructType, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The parameter is a nullable Option so that leaving it out (null) keeps the current
        /// definition, while passing any Option, even an empty one, replaces it. The keyword is
        /// always reused, and TrackCopy links the copy to this node using the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlStructType Copy(Option<SqlStructDefinition>? structDefinition = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlStructType copy = SqlEmit.Instance.CreateStructType(Struct, structDefinition ?? StructDefinition);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over each child separately and rebuilds the node from
            // whatever it returns for each one.
            return SqlEmit.Instance.CreateStructType(ctx.Apply<SqlKeyword>(Struct), ctx.Apply<SqlStructDefinition>(StructDefinition));
        }

        /// <summary>
        /// Supplies the shared Factory with error-node constructors for located and text-only
        /// failures, and with builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlStructType, Builder>
        {
            protected override SqlStructType CreateErrorNode(ref LocationInfo location)
            {
                return new SqlStructType(ref location);
            }

            protected override SqlStructType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlStructType(text);
            }

            public override Builder CreateBuilder(SqlStructType node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlStructType>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order, keyword then definition, must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlStructType node, SerializerContext ctx)
            {
                ctx.Write(node.Struct);
                node.StructDefinition.Serialize(ctx);
            }

            protected override SqlStructType CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes skip the null-keyword check.
                return new SqlStructType((SqlKeyword)ctx.Read(), Option<SqlStructDefinition>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlStructType>
        {
            /// <summary>
            /// The builder holds only the definition; it has no member for the keyword.
            /// </summary>
            private BaseBuilder.Member<SqlStructDefinition> structDefinition;

            public Builder(SqlStructType origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    // Copies the definition only when the origin has one, so the member stays
                    // empty for a STRUCT without a definition.
                    if (origin.StructDefinition.HasValue)
                    {
                        structDefinition.Value = origin.StructDefinition.Value;
                    }
                }
            }

            public override int TypeId => SqlConstants.StructType;

            public SqlStructDefinition StructDefinition
            {
                get => structDefinition.Value;
                // Accepts null, unlike required members in other builders, because the definition
                // is optional.
                set => structDefinition.SetValue(value, this);
            }

            public TBuilder GetStructDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlStructDefinition
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlStructDefinition, TNode, TBuilder>(factory, ref structDefinition);
            }

            public SqlStructDefinition.Builder GetStructDefinitionBuilder()
            {
                return GetStructDefinitionBuilder<SqlStructDefinition, SqlStructDefinition.Builder>(SqlStructDefinition.Factory);
            }

            public void SetStructDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlStructDefinition
            {
                structDefinition.SetBuilder((IAstBuilder<SqlStructDefinition>)builder, this);
            }

            public MemberProxy<SqlStructDefinition> GetStructDefinitionSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's own member
                // field rather than a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, SqlStructDefinition>(this, builder => ref builder.structDefinition);
            }

            protected override SqlStructType BuildImpl()
            {
                if (Origin is not null)
                {
                    // A child builder, when set, takes precedence over the stored value. The
                    // result is wrapped in a new Option and passed to Copy, so the origin's
                    // keyword is kept.
                    return Origin.Copy(Option.New(((IBuilder<SqlStructDefinition>)structDefinition.Builder)?.Build() ?? structDefinition.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is emitted from the definition and the builder's
                    // comments. Any ArgumentNullException is turned into a missing-member
                    // exception.
                    return SqlEmit.Instance.StructType(((IBuilder<SqlStructDefinition>)structDefinition.Builder)?.Build() ?? structDefinition.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
