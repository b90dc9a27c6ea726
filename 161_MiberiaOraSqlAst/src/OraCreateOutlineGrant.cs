/*
 * Holds the Create, Any and Outline keywords of a grant item as one immutable node in the Ora SQL
 * syntax tree. Internal constructors check the members for null before storing them, while the
 * error, text and deserialization constructors skip that check. GetSlot and SlotCount expose the
 * three members by position to generic tree code, and the serializer writes and reads them in that
 * same order. Copy and Replace get new nodes from OraEmit.Instance, and the Builder either copies
 * an origin node or asks the emitter for a fresh one.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraCreateOutlineGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Create;
		public readonly SqlKeyword Any;
		public readonly OraKeyword Outline;

        #region Constructors
        /// <summary>
        /// The check runs inside the constructor initializer, so a null member throws before the
        /// base constructor runs. MemberValidation returns true on success, so the ternary passes
        /// create through unchanged, and the trailing 0 selects the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateOutlineGrant(SqlKeyword create, SqlKeyword any, OraKeyword outline)
            : this(MemberValidation(create, any, outline) ? create : null, any, outline, 0)
        { }

        /// <summary>
        /// Members are checked in declaration order and only the first null one is reported. For
        /// example, with create set and both any and outline null, the exception names "Any".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword any, OraKeyword outline)
        {
            var paramName =
                  create == null ? "Create"
                : any == null ? "Any"
                : outline == null ? "Outline"
                : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "OraCreateOutlineGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter is never read; it only gives this overload a signature distinct from
        /// the validating internal constructor. It stores the members without checking them, which
        /// is how the serializer rebuilds nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateOutlineGrant(SqlKeyword create, SqlKeyword any, OraKeyword outline, int __filler)
            : base(0)
        {
            Create = create;
            Any = any;
            Outline = outline;
        }

        /// <summary>
        /// Same null check as the three-argument constructor, but the node also receives the source
        /// location by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateOutlineGrant(SqlKeyword create, SqlKeyword any, OraKeyword outline, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, any, outline) ? create : null, any, outline)
        { }

        [ExcludeFromCodeCoverage]
        protected OraCreateOutlineGrant(ref LocationInfo locationInfo,
            SqlKeyword create, SqlKeyword any, OraKeyword outline)
            : base(ref locationInfo)
        {
            Create = create;
            Any = any;
            Outline = outline;
        }

        /// <summary>
        /// None of the remaining constructors assign the members, so on error or text nodes Create,
        /// Any and Outline stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateOutlineGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateOutlineGrant(Sequence<PlainAtom> text)
            : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateOutlineGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraCreateOutlineGrant(PlainAtom node)
            : base(node)
        { }
        #endregion

        [ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.CreateOutlineGrant; }
		}

        /// <summary>
        /// Positions must agree with SlotCount and with the serializer order: 0 is Create, 1 is
        /// Any, 2 is Outline. Any other index, such as 3 or -1, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(Outline);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        #region Factory
        [ExcludeFromCodeCoverage]
        public static Factory<OraCreateOutlineGrant, Builder> Factory
        {
            get
            {
                // The factory is created on first access, and the same instance is returned
                // afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateOutlineGrant, Builder>
        {
            protected override OraCreateOutlineGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraCreateOutlineGrant(ref location);
            }

            protected override OraCreateOutlineGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCreateOutlineGrant(text);
            }

            public override Builder CreateBuilder(OraCreateOutlineGrant node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateOutlineGrant>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The reader takes values back by position, so this write order must match the Read
            /// order in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraCreateOutlineGrant node,
            	SerializerContext ctx)
            {
				ctx.Write(node.Create);
				ctx.Write(node.Any);
				ctx.Write(node.Outline);
            }

            protected override OraCreateOutlineGrant CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls consume Create,
                // Any and Outline in order. A value of the wrong type makes its cast throw, and
                // the 0 routes to the unchecked constructor.
                return new OraCreateOutlineGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723779265046L;
        #endregion

        #region NodeName
        public const string NodeName = "CreateOutlineGrant";
        #endregion

        #region Copy Infrastructure
        [ExcludeFromCodeCoverage]
        public OraCreateOutlineGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The current members are passed to the emitter, and TrackCopy then links the new node
            // to this one using the optional token source.
            var result = OraEmit.Instance.CreateCreateOutlineGrant(Create, Any, Outline);
            this.TrackCopy(result, trackerTokenSource);
			return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through ctx.Apply before the emitter builds the replacement node.
            return OraEmit.Instance.CreateCreateOutlineGrant(ctx.Apply(Create), ctx.Apply(Any), ctx.Apply(Outline));
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateOutlineGrant>
		{
            public Builder(OraCreateOutlineGrant origin = null)
                : base(origin) { }

			public override int TypeId { get { return OraConstants.CreateOutlineGrant; } }

            protected override OraCreateOutlineGrant BuildImpl()
            {
                // A builder made from an existing node returns a copy of it, tracked with the
                // builder's CopyTrackerToken.
                if (Origin != null)
                {
					return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the emitter is called with only the builder's Comments.
                    // An ArgumentNullException from that call is rethrown as the exception
                    // GetMissingMemberException returns.
                    return OraEmit.Instance.CreateOutlineGrant(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
		}
        #endregion
    }
}
