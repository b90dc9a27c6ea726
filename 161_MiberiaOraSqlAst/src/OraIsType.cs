/*
 * Represents an expression name tested with IS against a data type, as an immutable syntax node
 * with three children: the name, the IS keyword and the type. The internal constructors run
 * MemberValidation and then chain to protected constructors that only store the members. The error
 * constructors leave all three members unset. GetSlot, SlotCount and the Serializer all handle the
 * children in the same order: name, keyword, type. Builder collects a new name and type and then
 * either copies its origin node or calls OraEmit.Instance.IsType. Copy and Replace always return a
 * new node built through OraEmit.Instance.CreateIsType and never change the current one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraIsType : Miberia.AnsiSql.AST.SqlExpr, IOraAst
    {
        public readonly SqlExprName ExprName;
        public readonly SqlKeyword Is;
        public readonly SqlDataType Type;

        public const string NodeName = "IsType";

        /// <summary>
        /// Reading this static field in each constructor makes the class's static initializer run
        /// first, and that initializer reads OraLanguageServices.InitToken.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken
            = OraLanguageServices.InitToken;

        protected override
        Miberia.AnsiSql.AST.Precedence Precedence
        { get { return (Miberia.AnsiSql.AST.Precedence)11; } }

        [ExcludeFromCodeCoverage]
        internal
        OraIsType(SqlExprName exprName, SqlKeyword @is, SqlDataType type)
        : this(MemberValidation(exprName, @is, type) ? exprName : null, @is, type, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExprName exprName, SqlKeyword @is, SqlDataType type)
        {
            // Only the first null member is reported, checked in field order. If both exprName and
            // type are null, the exception names "ExprName".
            string paramName = exprName == null ? "ExprName"
                : @is == null ? "Is"
                : type == null ? "Type"
                : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "OraIsType must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this unvalidated overload from the validated
        /// internal one. Serializer.CreateObject calls it so that children read back from a stream
        /// skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected
        OraIsType(SqlExprName exprName, SqlKeyword @is, SqlDataType type, int __filler)
        : base(0)
        {
            _ = InitToken;
            this.ExprName = exprName;
            this.Is = @is;
            this.Type = type;
        }

        [ExcludeFromCodeCoverage]
        internal
        OraIsType(SqlExprName exprName, SqlKeyword @is, SqlDataType type, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(exprName, @is, type) ? exprName : null, @is, type) { }

        [ExcludeFromCodeCoverage]
        protected
        OraIsType(ref LocationInfo locationInfo, SqlExprName exprName, SqlKeyword @is, SqlDataType type)
        : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.ExprName = exprName;
            this.Is = @is;
            this.Type = type;
        }

        [ExcludeFromCodeCoverage]
        protected
        OraIsType(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal
        OraIsType(Sequence<PlainAtom> text)
        : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as the error flag. NodeFactory.CreateErrorNode builds error nodes from a
        /// location through this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal
        OraIsType(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected
        OraIsType(PlainAtom node)
        : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override
        int AstType { get { return OraConstants.IsType; } }

        [ExcludeFromCodeCoverage]
        protected override
        int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.ExprName);
                case 1: return slot.Fill(this.Is);
                case 2: return slot.Fill(this.Type);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override
        int SlotCount { get { return 3; } }

        /// <summary>
        /// The NodeFactory is created on first access and then reused from the static factory
        /// field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static
        Factory<OraIsType, Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument means "keep the current value", so Copy cannot clear a member. The Is
        /// keyword is always carried over unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public
        OraIsType Copy(
            SqlExprName exprName = null,
            SqlDataType type = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newOne = OraEmit.Instance.CreateIsType(exprName ?? this.ExprName, this.Is, type ?? this.Type);
            // Records the link between this node and the new copy, using the optional token
            // source.
            this.TrackCopy(newOne, trackerTokenSource);
            return newOne;
        }

        [ExcludeFromCodeCoverage]
        protected override
        Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateIsType(
                ctx.Apply(this.ExprName),
                ctx.Apply(this.Is),
                ctx.Apply(this.Type));
        }

        [ExcludeFromCodeCoverage]
        public override
        LanguageServices Services { get { return OraLanguageServices.Instance; } }

        /// <summary>
        /// Produces error nodes either from a location or from raw text, and builders seeded from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<OraIsType, Builder>
        {
            protected override
            OraIsType CreateErrorNode(ref LocationInfo location)
            {
                return new OraIsType(ref location);
            }
            protected override
            OraIsType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraIsType(text);
            }

            public override
            Builder CreateBuilder(OraIsType node) { return new Builder(node); }
        }

        /// <summary>
        /// This class is exported through MEF as an ISerializerDelegate. Key identifies the node
        /// type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<OraIsType>
        {
            public override
            long Key { get { return uniqueKey; } }

            protected override
            void WriteChildren(OraIsType node, SerializerContext ctx)
            {
                ctx.Write(node.ExprName);
                ctx.Write(node.Is);
                ctx.Write(node.Type);
            }

            /// <summary>
            /// Reads the children back in the same order WriteChildren wrote them. The casts fail
            /// if that order changes on only one side.
            /// </summary>
            protected override
            OraIsType CreateObject(SerializerContext ctx)
            {
                return new OraIsType(
                    (SqlExprName)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlDataType)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Exposes only ExprName and Type. When a builder starts from an origin node, the keyword
        /// always comes from that origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new
        class Builder : CompoundBuilder<OraIsType>
        {
            public
            Builder(OraIsType origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.exprName.Value = origin.ExprName;
                    this.type.Value = origin.Type;
                }
            }

            public override
            int TypeId { get { return OraConstants.IsType; } }

            private Member<SqlExprName> exprName;
            public
            SqlExprName ExprName
            {
                get { return this.exprName.Value; }
                set
                {
                    // Rejects null so that an unset member can only come from never assigning it,
                    // not from assigning null.
                    if (value == null) throw new ArgumentNullException("value", "ExprName value can't be null.");
                    this.exprName.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets or creates a nested builder for the name through the given factory, so the
            /// child can be edited in place.
            /// </summary>
            public
            TBuilder GetExprNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExprName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return this.GetBuilder(factory, ref this.exprName); }

            public
            void SetExprNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExprName
            { this.exprName.SetBuilder(builder, this); }

            public
            MemberProxy<SqlExprName> GetExprNameSlot()
            {
                // The returned proxy reaches the exprName member by reference through the lambda.
                return CreateMemberProxy(this,
                    __a=>ref __a.exprName);
            }

            private Member<SqlDataType> type;
            public
            SqlDataType Type
            {
                get { return this.type.Value; }
                set
                {
                    if (value == null) throw new ArgumentNullException("value", "Type value can't be null.");
                    this.type.SetValue(value, this);
                }
            }

            public
            TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return this.GetBuilder(factory, ref this.type); }

            public
            void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataType
            { this.type.SetBuilder(builder, this); }

            public
            MemberProxy<SqlDataType> GetTypeSlot()
            {
                return CreateMemberProxy(this,
                    __a=>ref __a.type);
            }

            /// <summary>
            /// With an origin, BuildImpl delegates to Copy, so any member value that comes back
            /// null falls back to the origin's member. Without an origin, it builds a new node that
            /// carries the builder's comments.
            /// </summary>
            protected override
            OraIsType BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(exprName.GetValue(), type.GetValue(), this.CopyTrackerToken);

                try {
                    return OraEmit.Instance.IsType(
                        exprName.GetValue(), type.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex) {
                    // Turns a null-argument failure from the emitter into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// This value is returned as Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723780048558L;
        /// <summary>
        /// Backing field for the lazily created Factory property.
        /// </summary>
        private static NodeFactory factory;
    }
}
