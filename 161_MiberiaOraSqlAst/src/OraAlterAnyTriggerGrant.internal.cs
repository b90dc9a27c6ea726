/*
 * Models a grant made of three keyword children, Alter, Any and Trigger, and gives it slot access,
 * copying, replacement and serialization. The internal constructors null-check each child before
 * the base constructor runs. The protected constructors either store children without checks or
 * build error nodes without children. Copy and Replace rebuild through OraEmit.Instance, and the
 * nested Serializer writes and reads the children in the same order GetSlot uses.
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
    public partial class OraAlterAnyTriggerGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// Assigned only in the member constructors; error-node constructors leave the three fields
        /// null.
        /// </summary>
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Any;
        public readonly SqlKeyword Trigger;
        #region Constants

        public new const string NodeName = "AlterAnyTriggerGrant";

        /// <summary>
        /// Built on the first Factory access and then reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key; each grant class shown here has its own value.
        /// </summary>
        private const long uniqueKey = 639276723779134603L;

        #endregion

        #region Constructors

        /// <summary>
        /// The check sits in the initializer argument, so a null child throws before the base
        /// constructor runs; the ternary always gives alter, since MemberValidation returns true or
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterAnyTriggerGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword trigger)
            : this(MemberValidation(alter,any,trigger) ? alter : null, any, trigger, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword any, SqlKeyword trigger)
        {
            // Checks Alter, Any, then Trigger and names only the first null, so with only trigger
            // null the ParamName is "Trigger".
            var nullParam = alter == null ? "Alter" : any == null ? "Any" : trigger == null ? "Trigger" : null;
            if (nullParam != null)
                throw new ArgumentNullException(nullParam, "OraAlterAnyTriggerGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int exists only to tell this signature apart from the validated one; it stores
        /// children unchecked and is the one CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterAnyTriggerGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword trigger, int __filler)
            : base(0)
        {
            Alter = alter;
            Any = any;
            Trigger = trigger;
        }

        /// <summary>
        /// Same null check as the plain constructor, then keeps the location with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterAnyTriggerGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword trigger, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter,any,trigger) ? alter : null, any, trigger) { }

        [ExcludeFromCodeCoverage]
        protected OraAlterAnyTriggerGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, SqlKeyword trigger) : base(ref locationInfo, false)
        {
            Alter = alter;
            Any = any;
            Trigger = trigger;
        }

        /// <summary>
        /// Assigns no children, so Alter, Any and Trigger stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterAnyTriggerGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }


        /// <summary>
        /// NodeFactory builds text error nodes through here; children remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterAnyTriggerGrant(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraAlterAnyTriggerGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }



        [ExcludeFromCodeCoverage]
        protected OraAlterAnyTriggerGrant(PlainAtom node) : base(node) { }
        #endregion

        #region Overrides
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AlterAnyTriggerGrant; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Alter);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(Trigger);
                default: throw new ArgumentException("Index out of bounds");
            }
        }


        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterAnyTriggerGrant, Builder>
        {
            protected override OraAlterAnyTriggerGrant CreateErrorNode(ref LocationInfo location) => new OraAlterAnyTriggerGrant(ref location);

            protected override OraAlterAnyTriggerGrant CreateErrorNode(Sequence<PlainAtom> text) => new OraAlterAnyTriggerGrant(text);

            public override Builder CreateBuilder(OraAlterAnyTriggerGrant node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterAnyTriggerGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Passes the current children to OraEmit, then TrackCopy ties the result to the token
        /// source, which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterAnyTriggerGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateAlterAnyTriggerGrant(Alter,Any,Trigger);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Maps every child through ctx.Apply before OraEmit builds the replacement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateAlterAnyTriggerGrant(ctx.Apply(Alter),ctx.Apply(Any),ctx.Apply(Trigger));
        #endregion

        #region Serializer
        /// <summary>
        /// The Export attribute makes this discoverable through MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterAnyTriggerGrant>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// These writes must stay in the same order as the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraAlterAnyTriggerGrant node, SerializerContext ctx) 
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Any);
                ctx.Write(node.Trigger);
            }

            /// <summary>
            /// Reads the three objects in written order and casts each to SqlKeyword; a null still
            /// gets through, because the filler constructor does not validate.
            /// </summary>
            protected override OraAlterAnyTriggerGrant CreateObject(SerializerContext ctx)
            {
                return new OraAlterAnyTriggerGrant((SqlKeyword)ctx.Read()
                                      ,(SqlKeyword)ctx.Read()
                                      ,(SqlKeyword)ctx.Read()
                                      ,0);
            }
        }
        #endregion
    }
}
