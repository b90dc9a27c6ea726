/*
 * Models a grant made of three keyword children, Alter, Any and Role, and supplies slot access,
 * copying, replacement and serialization for it. The internal constructors reject a null child
 * before any base constructor runs. The protected ones either store children unchecked or build
 * error nodes with no children. Copy and Replace rebuild through OraEmit.Instance, and the nested
 * Serializer writes and reads the children in GetSlot order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraAlterAnyRoleGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// Assigned only by the member constructors; the error-node constructors leave all three
        /// null.
        /// </summary>
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Any;
        public readonly SqlKeyword Role;
        #region Constants

        public new const string NodeName = "AlterAnyRoleGrant";

        /// <summary>
        /// Created by the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key; each grant class here uses a different value.
        /// </summary>
        private const long uniqueKey = 639276723779131351L;

        #endregion

        #region Constructors

        /// <summary>
        /// Validation runs inside the initializer argument, so a null child throws before the base
        /// constructor runs; the ternary always yields alter because MemberValidation either
        /// returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterAnyRoleGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword role)
            : this(MemberValidation(alter,any,role) ? alter : null, any, role, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword any, SqlKeyword role)
        {
            // Checks Alter, then Any, then Role, and names only the first null, so with any and
            // role both null the ParamName is "Any".
            var nullParam = alter == null ? "Alter" : any == null ? "Any" : role == null ? "Role" : null;
            if (nullParam != null)
                throw new ArgumentNullException(nullParam, "OraAlterAnyRoleGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only sets this signature apart from the validated one; children are stored
        /// unchecked, and CreateObject uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterAnyRoleGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword role, int __filler)
            : base(0)
        {
            Alter = alter;
            Any = any;
            Role = role;
        }

        /// <summary>
        /// Same null check as the plain constructor, but keeps the source location and passes
        /// isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterAnyRoleGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword role, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter,any,role) ? alter : null, any, role) { }

        [ExcludeFromCodeCoverage]
        protected OraAlterAnyRoleGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, SqlKeyword role) : base(ref locationInfo, false)
        {
            Alter = alter;
            Any = any;
            Role = role;
        }

        /// <summary>
        /// Stores no children, so Alter, Any and Role stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterAnyRoleGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }


        /// <summary>
        /// NodeFactory uses this for an error node built from text; all three children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterAnyRoleGrant(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraAlterAnyRoleGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }



        [ExcludeFromCodeCoverage]
        protected OraAlterAnyRoleGrant(PlainAtom node) : base(node) { }
        #endregion

        #region Overrides
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AlterAnyRoleGrant; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Alter);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(Role);
                default: throw new ArgumentException("Index out of bounds");
            }
        }


        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterAnyRoleGrant, Builder>
        {
            protected override OraAlterAnyRoleGrant CreateErrorNode(ref LocationInfo location) => new OraAlterAnyRoleGrant(ref location);

            protected override OraAlterAnyRoleGrant CreateErrorNode(Sequence<PlainAtom> text) => new OraAlterAnyRoleGrant(text);

            public override Builder CreateBuilder(OraAlterAnyRoleGrant node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterAnyRoleGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Hands the current Alter, Any and Role to OraEmit, then TrackCopy links the result to the
        /// token source, which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterAnyRoleGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateAlterAnyRoleGrant(Alter,Any,Role);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child goes through ctx.Apply before OraEmit builds the replacement node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateAlterAnyRoleGrant(ctx.Apply(Alter),ctx.Apply(Any),ctx.Apply(Role));
        #endregion

        #region Serializer
        /// <summary>
        /// The Export attribute lets MEF find this as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterAnyRoleGrant>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraAlterAnyRoleGrant node, SerializerContext ctx) 
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Any);
                ctx.Write(node.Role);
            }

            /// <summary>
            /// Reads three objects in written order and casts each to SqlKeyword; a null read is
            /// not rejected, because the filler constructor skips validation.
            /// </summary>
            protected override OraAlterAnyRoleGrant CreateObject(SerializerContext ctx)
            {
                return new OraAlterAnyRoleGrant((SqlKeyword)ctx.Read()
                                      ,(SqlKeyword)ctx.Read()
                                      ,(SqlKeyword)ctx.Read()
                                      ,0);
            }
        }
        #endregion
    }
}
