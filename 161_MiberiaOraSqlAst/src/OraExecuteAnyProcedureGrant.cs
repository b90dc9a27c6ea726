/*
 * Represents a grant made of the keywords Execute, Any and Procedure as a syntax-tree node. It
 * extends the procedure grant node, which holds Execute and Procedure, and adds an Any keyword
 * between them. The internal constructors check all three keywords for null and then chain to
 * protected constructors that only store them. The serializer and the error paths use those
 * unchecked constructors instead. Children are exposed in the fixed order Execute, Any, Procedure,
 * and GetSlot, Replace, Copy and the serializer all follow that order.
 */
using Zenletia.Common;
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
    public  class OraExecuteAnyProcedureGrant : SqlExecuteProcedureGrant
    {
        /// <summary>
        /// Any is stored in this class because the base constructor receives only Execute and
        /// Procedure. The After attribute names Execute, and GetSlot puts Any at index 1, directly
        /// after it.
        /// </summary>
        [After("Execute")]
        public readonly SqlKeyword Any;

        /// <summary>
        /// Declared with new because the base node type has its own NodeName. This value applies
        /// when the node is referenced through this class.
        /// </summary>
        public new const string NodeName = "ExecuteAnyProcedureGrant";

        /// <summary>
        /// Assigned once in the static constructor from OraLanguageServices.InitToken. The instance
        /// constructors only read it, through discards.
        /// </summary>
        static readonly Nil InitToken;


        /// <summary>
        /// A constructor initializer cannot run statements, so MemberValidation is called inside
        /// the argument expression. Because it either throws or returns true, execute is passed on
        /// unchanged. The trailing 0 selects the protected overload that stores the keywords
        /// without checking them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExecuteAnyProcedureGrant(SqlKeyword execute, SqlKeyword any, SqlKeyword procedure)
            : this(MemberValidation(execute, any, procedure) ? execute : default, any, procedure, 0)
        { }

        /// <summary>
        /// Only the first null is reported, in the order Execute, Any, Procedure. For example, if
        /// execute is set and both any and procedure are null, the ArgumentNullException carries
        /// the parameter name "Any".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword execute, SqlKeyword any, SqlKeyword procedure)
        {
            var noNullMember = execute == null ? "Execute"
                    : any == null ? "Any"
                    : procedure == null ? "Procedure"
                    : null
                    ;
            if (noNullMember != null)
            {
                throw new ArgumentNullException(noNullMember, "OraExecuteAnyProcedureGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only gives this storing constructor a signature distinct
        /// from the validating one, which takes the same three keyword parameters. The serializer
        /// reaches this constructor by naming __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteAnyProcedureGrant(SqlKeyword execute, SqlKeyword any, SqlKeyword procedure,
            int __filler) : base(execute, procedure, 0)
        {
            _ = InitToken;
            Any = any;
        }

        /// <summary>
        /// Performs the same validation as the three-argument constructor, but keeps the source
        /// location by chaining to the location-aware overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExecuteAnyProcedureGrant(SqlKeyword execute, SqlKeyword any, SqlKeyword procedure, 
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(execute, any, procedure) ? execute : default, any, procedure)
        { }

        [ExcludeFromCodeCoverage]
        protected OraExecuteAnyProcedureGrant(ref LocationInfo locationInfo, SqlKeyword execute, SqlKeyword any, SqlKeyword procedure) : base(ref locationInfo, execute, procedure)
        {
            _ = InitToken;
            Any = any;
        }

        /// <summary>
        /// Only the location and error flag go to the base, so Any stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExecuteAnyProcedureGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from a raw sequence of plain atoms and is used by the factory's error
        /// path. Any is not assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraExecuteAnyProcedureGrant(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Creates an error node at the given location; NodeFactory uses this for location-based
        /// errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraExecuteAnyProcedureGrant(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraExecuteAnyProcedureGrant(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }


        [ExcludeFromCodeCoverage]
        protected sealed override int AstType => OraConstants.ExecuteAnyProcedureGrant;

        /// <summary>
        /// Indices 0 to 2 map to Execute, Any and Procedure, and any other index throws. SlotCount
        /// must stay in step with this switch.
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
                    return slot.Fill(Procedure);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int SlotCount => 3;

        /// <summary>
        /// Created on the first access to Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<OraExecuteAnyProcedureGrant, Builder> Factory => factory ?? (factory = new NodeFactory());


        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraExecuteAnyProcedureGrant, Builder>
        {
            protected sealed override OraExecuteAnyProcedureGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraExecuteAnyProcedureGrant(ref location);
            }

            protected sealed override OraExecuteAnyProcedureGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraExecuteAnyProcedureGrant(text);
            }

            public sealed override Builder CreateBuilder(OraExecuteAnyProcedureGrant node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Builds a fresh node through OraEmit around the same child keyword references. It then
        /// records the copy against the original via TrackCopy; the token source is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExecuteAnyProcedureGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateExecuteAnyProcedureGrant(Execute, Any, Procedure);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child is passed through the replacer context in slot order, and a new node is built
        /// from the results. The current node's read-only fields are not changed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected sealed override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateExecuteAnyProcedureGrant(ctx.Apply(Execute), ctx.Apply(Any), ctx.Apply(Procedure));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Returned as the serializer's Key. Each of the three grant node classes here uses a
        /// distinct value.
        /// </summary>
        const long uniqueKey = 639276723779568453;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can find it.
        /// Children are written and read in one fixed order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<OraExecuteAnyProcedureGrant>
        {
            public sealed override long Key => uniqueKey;

            protected override void WriteChildren(OraExecuteAnyProcedureGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Execute);
                ctx.Write(node.Any);
                ctx.Write(node.Procedure);
            }

            protected override OraExecuteAnyProcedureGrant CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads return values in the
                // order they were written. This path uses the storing constructor and skips the
                // null check. A read value that is neither null nor a SqlKeyword fails the cast.
                return new OraExecuteAnyProcedureGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 
                    (SqlKeyword)ctx.Read(), __filler: default);
            }
        }
        static OraExecuteAnyProcedureGrant()
        {
            InitToken = OraLanguageServices.InitToken;
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraExecuteAnyProcedureGrant>
        {

            public Builder(OraExecuteAnyProcedureGrant origin = null)
                : base(origin) { }

            public sealed override int TypeId => OraConstants.ExecuteAnyProcedureGrant;

            /// <summary>
            /// If an origin node is set, the build is just a tracked copy of it. Otherwise OraEmit
            /// creates the node from the collected comments. An ArgumentNullException, such as the
            /// one MemberValidation raises with the member's name, is converted through
            /// GetMissingMemberException.
            /// </summary>
            protected sealed override OraExecuteAnyProcedureGrant BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.ExecuteAnyProcedureGrant(Comments);
                }
                catch (ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}
