/*
 * Models a two-child syntax node of a keyword followed by a literal name, typed as a routine
 * characteristic and an order-sensitive option. Construction is two-stage: internal constructors
 * null-check both members, then protected ones assign them. The Serializer writes and reads the
 * two children in slot order. The Builder only edits the name and either copies an origin node or
 * asks RSEmit for a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
    public class RSLambdaClause : SqlCompound, ISqlRoutineCharacteristic, ISqlOrderSensitiveOption
    {        
        /// <summary>
        /// Never changed through Copy or the Builder; every copy reuses this keyword.
        /// </summary>
        public readonly RSKeyword Lambda;
        public readonly SqlLiteral Name;
        public const string NodeName = "LambdaClause";
        private static readonly Nil InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key; it ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723832792001L;

        /// <summary>
        /// Validation runs in the argument list, so a null member throws before the base
        /// constructor. A null lambda is reported as Lambda, even if name is null too.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSLambdaClause(RSKeyword lambda, SqlLiteral name) : this(MemberValidation(lambda, name) ? lambda : null, name, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSKeyword lambda, SqlLiteral name)
        {
            if (lambda == null) throw new ArgumentNullException(nameof(Lambda), $"{nameof(RSLambdaClause)} must not contain null members.");
            if (name == null) throw new ArgumentNullException(nameof(Name), $"{nameof(RSLambdaClause)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The filler parameter only distinguishes this unchecked overload; the serializer relies
        /// on it, so deserialized nodes skip null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSLambdaClause(RSKeyword lambda, SqlLiteral name, int __filler) : base(0)
        {
            _ = InitToken;
            this.Lambda = lambda;
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        internal RSLambdaClause(RSKeyword lambda, SqlLiteral name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lambda, name) ? lambda : null, name) { }

        [ExcludeFromCodeCoverage]
        protected RSLambdaClause(ref LocationInfo locationInfo, RSKeyword lambda, SqlLiteral name) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Lambda = lambda;
            this.Name = name;
        }

        /// <summary>
        /// Error and text-only constructors leave Lambda and Name null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSLambdaClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal RSLambdaClause(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal RSLambdaClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected RSLambdaClause(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => RSConstants.LambdaClause;

        /// <summary>
        /// Slot 0 is the keyword and slot 1 the name, matching SlotCount and the serializer order;
        /// any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Lambda);
                case 1: return slot.Fill(this.Name);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<RSLambdaClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null name keeps the current one, so Copy cannot clear it. For example, Copy() gives a
        /// node with the same keyword and name, and Copy(n) swaps only the name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSLambdaClause Copy(SqlLiteral name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            RSLambdaClause result = RSEmit.Instance.CreateLambdaClause(this.Lambda, name ?? this.Name);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context before a new node is built.
            return RSEmit.Instance.CreateLambdaClause(ctx.Apply(this.Lambda), ctx.Apply(this.Name));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => RSLanguageServices.Instance;

        static RSLambdaClause()
        {
            InitToken = RSLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSLambdaClause, Builder>
        {
            protected override RSLambdaClause CreateErrorNode(ref LocationInfo location)
            {
                return new RSLambdaClause(ref location);
            }

            protected override RSLambdaClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSLambdaClause(text);
            }

            public override Builder CreateBuilder(RSLambdaClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSLambdaClause>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(RSLambdaClause node, SerializerContext ctx)
            {
                ctx.Write<RSKeyword>(node.Lambda);
                ctx.Write<SqlLiteral>(node.Name);
            }

            /// <summary>
            /// Reads the keyword then the name, mirroring WriteChildren. The casts fail if the
            /// stream holds other node types at those positions.
            /// </summary>
            protected override RSLambdaClause CreateObject(SerializerContext ctx)
            {
                return new RSLambdaClause((RSKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSLambdaClause>
        {
            /// <summary>
            /// Only the name is taken from the origin; the keyword is not held here and comes from
            /// the origin at build time.
            /// </summary>
            public Builder(RSLambdaClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.name = origin.Name;
                }
            }

            public override int TypeId => RSConstants.LambdaClause;

            private SqlLiteral name;

            public SqlLiteral Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    // Null is rejected only without an origin. With one, a null name later falls
                    // back to the origin's name through Copy.
                    if (this.Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), "Name value can't be null.");
                    this.name = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the build is a tracked copy. Otherwise RSEmit builds from the name
            /// and comments, and a missing name surfaces as ArgumentNullException, which is
            /// rethrown through GetMissingMemberException.
            /// </summary>
            protected override RSLambdaClause BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(name: this.name, trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    return RSEmit.Instance.LambdaClause(this.name, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
