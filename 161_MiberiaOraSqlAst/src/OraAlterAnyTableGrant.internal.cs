/*
 * Models a grant made of three keyword children, Alter, Any and Table, with slot access, copying,
 * replacement and serialization. The internal constructors null-check every child before the base
 * constructor runs. The protected constructors store children unchecked or make childless error
 * nodes. Copy and Replace go through OraEmit.Instance, and the nested Serializer keeps the
 * children in the same order as GetSlot.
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
    public partial class OraAlterAnyTableGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// Set only by the member constructors; error nodes keep all three null.
        /// </summary>
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Any;
        public readonly SqlKeyword Table;
        #region Constants

        public new const string NodeName = "AlterAnyTableGrant";

        /// <summary>
        /// Filled on the first Factory read and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key; it differs from the keys of the other grant classes
        /// shown.
        /// </summary>
        private const long uniqueKey = 639276723779133135L;

        #endregion

        #region Constructors

        /// <summary>
        /// MemberValidation runs in the initializer argument, so a null child throws before the
        /// base constructor; its result is always true here, so alter passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterAnyTableGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword table)
            : this(MemberValidation(alter,any,table) ? alter : null, any, table, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword any, SqlKeyword table)
        {
            // Tests Alter, Any, then Table and reports only the first null, so if alter and table
            // are both null the ParamName is "Alter".
            var nullParam = alter == null ? "Alter" : any == null ? "Any" : table == null ? "Table" : null;
            if (nullParam != null)
                throw new ArgumentNullException(nullParam, "OraAlterAnyTableGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only separates this signature from the validated constructor; children are not
        /// checked, and deserialization builds through here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterAnyTableGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword table, int __filler)
            : base(0)
        {
            Alter = alter;
            Any = any;
            Table = table;
        }

        /// <summary>
        /// Applies the same null check, then keeps the location and passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterAnyTableGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword table, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter,any,table) ? alter : null, any, table) { }

        [ExcludeFromCodeCoverage]
        protected OraAlterAnyTableGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, SqlKeyword table) : base(ref locationInfo, false)
        {
            Alter = alter;
            Any = any;
            Table = table;
        }

        /// <summary>
        /// Assigns no children, so all three fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterAnyTableGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }


        /// <summary>
        /// Used by NodeFactory for an error node from text; the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterAnyTableGrant(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraAlterAnyTableGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }



        [ExcludeFromCodeCoverage]
        protected OraAlterAnyTableGrant(PlainAtom node) : base(node) { }
        #endregion

        #region Overrides
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AlterAnyTableGrant; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Alter);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(Table);
                default: throw new ArgumentException("Index out of bounds");
            }
        }


        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterAnyTableGrant, Builder>
        {
            protected override OraAlterAnyTableGrant CreateErrorNode(ref LocationInfo location) => new OraAlterAnyTableGrant(ref location);

            protected override OraAlterAnyTableGrant CreateErrorNode(Sequence<PlainAtom> text) => new OraAlterAnyTableGrant(text);

            public override Builder CreateBuilder(OraAlterAnyTableGrant node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterAnyTableGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Sends the current children to OraEmit, then TrackCopy records the copy against the token
        /// source, which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterAnyTableGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateAlterAnyTableGrant(Alter,Any,Table);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs ctx.Apply on each child, then OraEmit builds the resulting node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateAlterAnyTableGrant(ctx.Apply(Alter),ctx.Apply(Any),ctx.Apply(Table));
        #endregion

        #region Serializer
        /// <summary>
        /// Exported to MEF as an ISerializerDelegate so it can be discovered.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterAnyTableGrant>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The order here has to match the order of the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraAlterAnyTableGrant node, SerializerContext ctx) 
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Any);
                ctx.Write(node.Table);
            }

            /// <summary>
            /// Reads three objects in the written order and casts each to SqlKeyword; nulls get
            /// through, since the filler constructor does no validation.
            /// </summary>
            protected override OraAlterAnyTableGrant CreateObject(SerializerContext ctx)
            {
                return new OraAlterAnyTableGrant((SqlKeyword)ctx.Read()
                                      ,(SqlKeyword)ctx.Read()
                                      ,(SqlKeyword)ctx.Read()
                                      ,0);
            }
        }
        #endregion
    }
}
