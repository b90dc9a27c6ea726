/*
 * Models a grant made of a required CREATE keyword, an optional ANY keyword and a required
 * OPERATOR keyword, as an immutable three-slot syntax-tree node. Validating constructors throw if
 * CREATE or OPERATOR is null; the serializer and the error-node constructors do not check. The
 * slot, serialization and Replace code all use the order Create, Any, Operator. The nested Builder
 * edits only ANY, and Copy here keeps an existing ANY keyword instead of swapping in the shared
 * one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using AST = Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{

    /// <summary>
    /// Immutable: every member is readonly and assigned only in constructors.
    /// </summary>
    public class OraCreateOperatorGrant : OraCompound, ISqlGrant, ISqlCompound
    {
        public readonly SqlKeyword Create;
        public readonly AST.Option<SqlKeyword> Any;
        public readonly OraKeyword Operator;
        public const string NodeName = "CreateOperatorGrant";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key, which identifies this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723779262497L;

        /// <summary>
        /// The null check runs in the initializer before the storing constructor is entered; it
        /// either throws or lets create through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateOperatorGrant(SqlKeyword create, AST.Option<SqlKeyword> any, OraKeyword @operator)
            : this(MemberValidation(create, @operator) ? create : null, any, @operator, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, OraKeyword @operator)
        {
            // Checks Create before Operator and names only the first null member, so with both
            // null the exception names "Create".
            string missing = create is null ? "Create" : @operator is null ? "Operator" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OraCreateOperatorGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns the members without validation; the int selects this overload and is what the
        /// serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateOperatorGrant(SqlKeyword create, AST.Option<SqlKeyword> any, OraKeyword @operator, int __filler)
            : base(0)
        {
            Create = create;
            Any = any;
            this.Operator = @operator;
        }

        /// <summary>
        /// Adds the source location to the validated path and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateOperatorGrant(SqlKeyword create, AST.Option<SqlKeyword> any, OraKeyword @operator, ref AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, @operator) ? create : null, any, @operator)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateOperatorGrant(ref AST.LocationInfo locationInfo, SqlKeyword create, AST.Option<SqlKeyword> any, OraKeyword @operator)
            : base(ref locationInfo, false)
        {
            Create = create;
            Any = any;
            this.Operator = @operator;
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateOperatorGrant(ref AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text, with every member field left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateOperatorGrant(AST.Sequence<AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node from a location alone, with the error flag passed as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateOperatorGrant(ref AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateOperatorGrant(AST.PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.CreateOperatorGrant; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref AST.Slot slot)
        {
            // Three slots, 0 to 2, in declaration order, matching SlotCount; any other index
            // throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Create);
                case 1:
                    // The Option fills its own slot, so an absent ANY is handled there.
                    return Any.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Operator);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public static AST.Factory<OraCreateOperatorGrant, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public OraCreateOperatorGrant Copy(bool? any = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            AST.Option<SqlKeyword> anyKeyword = Any;
            if (any.HasValue && (!any.Value || !Any.HasValue))
            {
                anyKeyword = any.Value
                    ? (AST.Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Any
                    : (AST.Option<SqlKeyword>)AST.Option.Empty;
            }
            OraCreateOperatorGrant copy = OraEmit.Instance.CreateCreateOperatorGrant(Create, anyKeyword, this.Operator);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override AST.Compound Replace(ReplacerContext ctx)
        {
            // Passes each child through the replacer context in slot order and builds a new node
            // from the results.
            return OraEmit.Instance.CreateCreateOperatorGrant(
                ctx.Apply<SqlKeyword>(Create),
                ctx.Apply<SqlKeyword>(Any),
                ctx.Apply<OraKeyword>(this.Operator));
        }

        /// <summary>
        /// Creates the error nodes and builders handed out by the Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : AST.Factory<OraCreateOperatorGrant, Builder>
        {
            protected override OraCreateOperatorGrant CreateErrorNode(ref AST.LocationInfo location)
            {
                return new OraCreateOperatorGrant(ref location);
            }

            protected override OraCreateOperatorGrant CreateErrorNode(AST.Sequence<AST.PlainAtom> text)
            {
                return new OraCreateOperatorGrant(text);
            }

            public override Builder CreateBuilder(OraCreateOperatorGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// MEF exports this class as an ISerializerDelegate so a composition container can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : AST.Compound.CompoundSerializer<OraCreateOperatorGrant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Children are written in slot order, and CreateObject reads them back in the same
            /// order; the two must change together.
            /// </summary>
            protected override void WriteChildren(OraCreateOperatorGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Create);
                node.Any.Serialize(ctx);
                ctx.Write<OraKeyword>(node.Operator);
            }

            protected override OraCreateOperatorGrant CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so reading does not throw for null members.
                return new OraCreateOperatorGrant(
                    (SqlKeyword)ctx.Read(),
                    AST.Option<SqlKeyword>.Read(ctx),
                    (OraKeyword)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Mutable view of the grant that edits only ANY and takes the other keywords from its
        /// origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : AST.CompoundBuilder<OraCreateOperatorGrant>
        {
            /// <summary>
            /// Null means unchanged, true means add ANY and false means remove it.
            /// </summary>
            private bool? any;

            public Builder(OraCreateOperatorGrant origin = null)
                : base(origin)
            {
                // Only an origin that already has ANY sets the flag; otherwise it stays null, so
                // an unedited build keeps ANY as it was.
                if (origin is not null && origin.Any.HasValue)
                {
                    any = true;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.CreateOperatorGrant; }
            }

            public bool? Any
            {
                get { return any; }
                set
                {
                    any = value;
                    // Each assignment marks the builder as modified.
                    SetModified();
                }
            }

            protected override OraCreateOperatorGrant BuildImpl()
            {
                // With an origin, Copy does the work; for example, Any = true on a builder whose
                // origin already has ANY keeps the original keyword.
                if (Origin is not null)
                {
                    return Origin.Copy(any, CopyTrackerToken);
                }
                // Without an origin, OraEmit creates the node from any and the comments, and a
                // null-argument failure is rethrown as the builder's missing-member exception.
                try
                {
                    return OraEmit.Instance.CreateOperatorGrant(any, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }

}
