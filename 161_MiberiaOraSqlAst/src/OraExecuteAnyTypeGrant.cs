/*
 * Provides the syntax-tree node for a grant written with the keywords Execute, Any and Type. All
 * three are held in the node's own read-only fields on an OraCompound base, and the node is
 * exposed as an ISqlGrant. Creation has two tiers: internal constructors reject null keywords,
 * then hand off to protected constructors that only assign. Traversal, replacement, copying and
 * serialization all use one child order: Execute, Any, Type. The nested factory builds error nodes
 * and builders, and the builder either copies an existing node or creates a new one through
 * OraEmit.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;



namespace Miberia.Ora.Sql.Ast
{
    public  class OraExecuteAnyTypeGrant : OraCompound, ISqlGrant
    {
        public readonly SqlKeyword Execute;

        public readonly SqlKeyword Any;

        /// <summary>
        /// All three keywords are SqlKeyword here, so each serialized child is read back with the
        /// same cast.
        /// </summary>
        public readonly SqlKeyword Type;

        public const string NodeName = "ExecuteAnyTypeGrant";


        /// <summary>
        /// MemberValidation runs in the argument expression because a constructor initializer
        /// allows no statements before it. It returns true or throws, so execute passes through
        /// untouched, and the 0 selects the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExecuteAnyTypeGrant(SqlKeyword execute, SqlKeyword any, SqlKeyword type)
            : this(MemberValidation(execute, any, type) ? execute : default, any, type, 0)
        { }

        /// <summary>
        /// Reports the first null in the order Execute, Any, Type. For example, if only type is
        /// null, the exception's parameter name is "Type".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword execute, SqlKeyword any, SqlKeyword type)
        {
            var noNullMember = execute == null ? "Execute"
                    : any == null ? "Any"
                    : type == null ? "Type"
                    : null
                    ;
            if (noNullMember != null)
            {
                throw new ArgumentNullException(noNullMember, "OraExecuteAnyTypeGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns the keywords without checking them. __filler only makes this signature differ
        /// from the validating constructor, and the serializer calls it by naming that argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteAnyTypeGrant(SqlKeyword execute, SqlKeyword any, SqlKeyword type, 
            int __filler) : base(0)
        {
            Execute = execute;
            Any = any;
            Type = type;
        }

        [ExcludeFromCodeCoverage]
        internal OraExecuteAnyTypeGrant(SqlKeyword execute, SqlKeyword any, SqlKeyword type, 
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(execute, any, type) ? execute : default, any, type)
        { }

        /// <summary>
        /// Keeps the location and marks the node as not an error, since all the keywords were
        /// supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteAnyTypeGrant(ref LocationInfo locationInfo, SqlKeyword execute, SqlKeyword any, SqlKeyword type) : base(ref locationInfo, isError: false)
        {
            Execute = execute;
            Any = any;
            Type = type;
        }

        /// <summary>
        /// No keyword fields are assigned, so Execute, Any and Type remain null whatever isError
        /// is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteAnyTypeGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates an error node from raw plain atoms; NodeFactory uses this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraExecuteAnyTypeGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraExecuteAnyTypeGrant(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraExecuteAnyTypeGrant(PlainAtom node)
            : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected sealed override int AstType => OraConstants.ExecuteAnyTypeGrant;

        /// <summary>
        /// Maps 0, 1 and 2 to Execute, Any and Type. Other indices throw, so SlotCount must match
        /// this switch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Execute);
                case 1:
                    return slot.Fill(Any);
                case 2:
                    return slot.Fill(Type);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int SlotCount => 3;

        /// <summary>
        /// Cached factory instance, created the first time Factory is read.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraExecuteAnyTypeGrant, Builder> Factory => factory ?? (factory = new NodeFactory());


        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraExecuteAnyTypeGrant, Builder>
        {
            protected sealed override OraExecuteAnyTypeGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraExecuteAnyTypeGrant(ref location);
            }

            protected sealed override OraExecuteAnyTypeGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraExecuteAnyTypeGrant(text);
            }

            public sealed override Builder CreateBuilder(OraExecuteAnyTypeGrant node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Creates a new node over the same keyword objects and records it as a copy of this one
        /// through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExecuteAnyTypeGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateExecuteAnyTypeGrant(Execute, Any, Type);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the context to each keyword in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateExecuteAnyTypeGrant(ctx.Apply(Execute), ctx.Apply(Any), ctx.Apply(Type));
        }

        /// <summary>
        /// Key reported by this node's serializer. It differs from the keys of the procedure and
        /// program grant nodes.
        /// </summary>
        const long uniqueKey = 639276723779574409;

        /// <summary>
        /// Exported as an ISerializerDelegate so MEF composition can discover it. It writes and
        /// reads the keywords in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<OraExecuteAnyTypeGrant>
        {
            public sealed override long Key => uniqueKey;

            protected override void WriteChildren(OraExecuteAnyTypeGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Execute);
                ctx.Write(node.Any);
                ctx.Write(node.Type);
            }

            /// <summary>
            /// The reads happen in argument order, which C# evaluates left to right, matching
            /// WriteChildren. The named __filler argument bypasses the null check.
            /// </summary>
            protected override OraExecuteAnyTypeGrant CreateObject(SerializerContext ctx)
            {
                return new OraExecuteAnyTypeGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 
                    (SqlKeyword)ctx.Read(), __filler: default);
            }
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraExecuteAnyTypeGrant>
        {

            public Builder(OraExecuteAnyTypeGrant origin = null)
                : base(origin) { }

            public sealed override int TypeId => OraConstants.ExecuteAnyTypeGrant;

            /// <summary>
            /// Copies Origin when it is set. Otherwise it builds the node from Comments via OraEmit
            /// and turns an ArgumentNullException into the exception returned by
            /// GetMissingMemberException.
            /// </summary>
            protected sealed override OraExecuteAnyTypeGrant BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.ExecuteAnyTypeGrant(Comments);
                }
                catch (ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}
