/*
 * Models a grant node with three required keywords, Select, Any and Cube, plus an optional
 * Dimension keyword wrapped in Option. Constructors null-check only the three required keywords;
 * Dimension may be empty, and the error-node constructors set nothing. Slots, serialization, Copy
 * and Replace handle the children in the order Select, Any, Cube, Dimension. The nested Builder
 * tracks Dimension as a three-state bool? and passes it to Copy, where null means keep the
 * existing value.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraSelectCubeGrant : OraCompound, ISqlGrant
    {
        public const string NodeName = "SelectCubeGrant";
        public readonly SqlKeyword Select;
        public readonly SqlKeyword Any;
        public readonly SqlKeyword Cube;
        /// <summary>
        /// Optional child: an empty Option means the keyword is absent, and it is never passed to
        /// MemberValidation.
        /// </summary>
        public readonly Option<OraKeyword> Dimension;
        
        private static NodeFactory factory;
        /// <summary>
        /// Used as the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723779664022L;

        /// <summary>
        /// Only select, any and cube are validated; dimension is forwarded as given, whether empty
        /// or set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSelectCubeGrant(SqlKeyword select, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension)
            : this (MemberValidation(select, any, cube) ? select : null, any, cube, dimension, 0)
        { 
        }

        /// <summary>
        /// Checks Select, then Any, then Cube, and names the first null one in the
        /// ArgumentNullException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword select, SqlKeyword any, SqlKeyword cube)
        { 
            string memberName = select == null ? "Select" :
                                any == null ? "Any" :
                                cube == null ? "Cube" :
                                null;

            if (memberName != null)
              throw new ArgumentNullException(memberName, 
                "OraSelectCubeGrant must not contain null members.");
            
            return true;
        }

        /// <summary>
        /// Unchecked constructor, chosen by the extra int and used directly by deserialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSelectCubeGrant(SqlKeyword select, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension, int __filler) : base(0)
        {
            this.Select = select;
            this.Any = any;
            this.Cube = cube;
            this.Dimension = dimension;
        }
        
        [ExcludeFromCodeCoverage]
        internal OraSelectCubeGrant(SqlKeyword select, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(select, any, cube) ? select : null, any, cube, dimension)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraSelectCubeGrant(ref LocationInfo locationInfo, SqlKeyword select, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension) : base(ref locationInfo, false)
        {
            this.Select = select;
            this.Any = any;
            this.Cube = cube;
            this.Dimension = dimension;
        }

        /// <summary>
        /// Error nodes built by this and the following constructors leave all four children unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSelectCubeGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraSelectCubeGrant(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraSelectCubeGrant(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraSelectCubeGrant(PlainAtom node) : 
            base(node) { }

   
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.SelectCubeGrant; } }
        
        /// <summary>
        /// Slot 3 is filled by the Option itself through Dimension.Fill, so an empty Dimension is
        /// handled there rather than by slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Select);
                case 1: return slot.Fill(this.Any);
                case 2: return slot.Fill(this.Cube);
                case 3: return Dimension.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Four slots: the three keywords plus Dimension.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        public static new Factory<OraSelectCubeGrant, Builder> Factory
            { get { return OraSelectCubeGrant.factory ?? (OraSelectCubeGrant.factory = new NodeFactory()); } }

        /// <summary>
        /// The bool? selects the Dimension of the copy. null keeps this node's Dimension, true sets
        /// Keyword.Dimension, and false empties it; for example, Copy(false) on a node holding
        /// DIMENSION yields a node without it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSelectCubeGrant Copy(bool? dimension = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Option<OraKeyword> dimensionValue;
            if (dimension.HasValue)
                dimensionValue = dimension.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Dimension : Option.Empty;
            else
                dimensionValue = this.Dimension;

            var copy = OraEmit.Instance.CreateSelectCubeGrant(this.Select, this.Any, this.Cube, dimensionValue);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Dimension goes through ctx.Apply as an Option, like the three required keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateSelectCubeGrant(
                ctx.Apply<SqlKeyword>(this.Select),
                ctx.Apply<SqlKeyword>(this.Any),
                ctx.Apply<SqlKeyword>(this.Cube),
                ctx.Apply<OraKeyword>(this.Dimension));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraSelectCubeGrant, Builder>
        {
            protected override OraSelectCubeGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraSelectCubeGrant(ref location);
            }

            protected override OraSelectCubeGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSelectCubeGrant(text);
            }

            public override Builder CreateBuilder(OraSelectCubeGrant node)
            {
                return new Builder(node);
            }
        }



   
        /// <summary>
        /// Exported via MEF as an ISerializerDelegate; its read order must mirror its write order
        /// exactly.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraSelectCubeGrant>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraSelectCubeGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Select);
                ctx.Write(node.Any);
                ctx.Write(node.Cube);
                // Dimension is written by the Option itself after the three keywords, so it must
                // be read last with Option<OraKeyword>.Read.
                node.Dimension.Serialize(ctx);
            }
            protected override OraSelectCubeGrant CreateObject(SerializerContext ctx)
            {
                var select = (SqlKeyword)ctx.Read();
                var any = (SqlKeyword)ctx.Read();
                var cube = (SqlKeyword)ctx.Read();
                var dimension = Option<OraKeyword>.Read(ctx);
                return new OraSelectCubeGrant(select, any, cube, dimension, 0);
            }
        }
        
		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraSelectCubeGrant>
        {
            /// <summary>
            /// Three-state: null leaves Dimension as the Origin has it, true requests the keyword
            /// and false removes it.
            /// </summary>
            private bool? dimension;
            
            public Builder(OraSelectCubeGrant origin = null)
                : base(origin)
            {
                // Starts as true when the origin has a Dimension and stays null otherwise, so an
                // untouched builder copies the origin's Dimension unchanged.
                if (origin != null)
                {
                    if (origin.Dimension.HasValue) dimension = origin.Dimension.HasValue;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.SelectCubeGrant; }
            }


            /// <summary>
            /// Setting Dimension, even to its current value, marks the builder as modified.
            /// </summary>
            public bool? Dimension
            {
                get { return this.dimension; }
                set
                {
                    this.dimension = value;
                    base.SetModified();
                }
            }
            

            /// <summary>
            /// With an Origin, the builder's Dimension choice is applied through Copy; for example,
            /// a builder from a node without DIMENSION whose Dimension was set to true builds a
            /// copy that has it. Without an Origin, OraEmit builds the node from Dimension and the
            /// comments, and a missing member is rethrown through GetMissingMemberException.
            /// </summary>
            protected override OraSelectCubeGrant BuildImpl()
            {
                if (Origin != null) return Origin.Copy(dimension, CopyTrackerToken);
                try { return OraEmit.Instance.SelectCubeGrant(
                    this.dimension, 
                    this.Comments                    ); }
                catch (ArgumentNullException ex)
                    { throw base.GetMissingMemberException(ex); }
            }
        }
    }
}
