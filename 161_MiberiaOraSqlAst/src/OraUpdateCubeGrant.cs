/*
 * Models a grant node built from the keywords Update, Any and Cube plus an optional Dimension
 * keyword. The keywords are held in readonly fields and exposed to tree walkers as four slots in
 * that order. The internal constructors null-check the three required keywords before chaining to
 * protected constructors that only store them. Copy and Replace never change this node; they pass
 * possibly changed children to OraEmit to produce a new one. The nested Serializer writes the
 * children in slot order and reads them back in the same order, and the Builder carries only a
 * three-state flag for whether Dimension is present.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;


namespace Miberia.Ora.Sql.Ast
{

    /// <remarks>
    /// update cube &lt;cube_name&gt; [ dimension &lt;dimension_name&gt; ];  
	/// </remarks>
	public class OraUpdateCubeGrant : OraCompound, ISqlGrant
    {
        public readonly SqlKeyword Update;
        public readonly SqlKeyword Any;
        public readonly SqlKeyword Cube;
        /// <summary>
        /// Optional and may be empty; unlike the other three members it is never checked by
        /// MemberValidation.
        /// </summary>
        public readonly Option<OraKeyword> Dimension;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes update
        /// through; calling it in the initializer runs the check before any field is set. The
        /// trailing new int() is 0 and only selects the protected overload that has the filler
        /// parameter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraUpdateCubeGrant(SqlKeyword update, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension)
            : this(MemberValidation(update, any, cube) ? update : default, any, cube, dimension, new int())
        {
            // satisfy ifs
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword update, SqlKeyword any, SqlKeyword cube)
        {
            // Checks run in the order Update, Any, Cube, so when several are null only the first
            // is named; for example, with update set and both any and cube null, the exception
            // names "Any".
            var parameterName = (update == null ? "Update" :
                                (any == null ? "Any" :
                                (cube == null ? "Cube" : null)))
            ;
            if(parameterName!=null)
            {
                throw new ArgumentNullException(parameterName, "OraUpdateCubeGrant must not contain null members.");
            }
            return true;
        }


        /// <summary>
        /// Stores the members without validation and passes 0 to the base; the serializer's
        /// CreateObject also reaches this constructor, so deserialized nodes do not pass through
        /// MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraUpdateCubeGrant(SqlKeyword update, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension, int __filler)
            : base(0)
        {
            Update = update;
            Any = any;
            Cube = cube;
            Dimension = dimension;
        }

        /// <summary>
        /// Uses the same validation pattern as the first internal constructor, but forwards the
        /// source location to the base with the error flag false instead of passing 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraUpdateCubeGrant(SqlKeyword update, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(update, any, cube) ? update : default, any, cube, dimension)
        {
            // satisfy ifs
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraUpdateCubeGrant(ref LocationInfo locationInfo, SqlKeyword update, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension)
            : base(ref locationInfo, false)
        {
            Update = update;
            Any = any;
            Cube = cube;
            Dimension = dimension;
        }

        /// <summary>
        /// Protected constructor for error nodes.
        /// This constructor is protected because it doesn't modify the subtree ownership. 
        /// The client is responsible for setting its parent. 
        /// <seealso cref="Zenletia.Common.AST.IAst.MarkAsError">
        /// because that method uses this constructor to create error nodes.</seealso>
        /// </summary> 
        /// <param name="locationInfo">Location data for the SQL statements that started a parsing context leading to this node identification as an error;
        /// here, "context" refers to the close SQL parsing routines hierarchy—which should be in agreement with this SQL grammar structure.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraUpdateCubeGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Protected constructor for converting error nodes to non-error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraUpdateCubeGrant(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Builds an error node with no members set; NodeFactory.CreateErrorNode uses it when given
        /// a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraUpdateCubeGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        /// <summary>
        /// Node's value constructor. This constructor doesn't copy the objects, 
        /// so it must be used explicitly. End users should prefer <see cref="Factory"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraUpdateCubeGrant(PlainAtom node)
            : base(node)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.UpdateCubeGrant;
            }
        }

        /// <summary>
        /// The index must lie between 0 and SlotCount - 1, and the case order must match
        /// WriteChildren and the constructor parameter order. Dimension fills the slot through its
        /// Option rather than through slot.Fill directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Update);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(Cube);
                case 3: return Dimension.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds"); // can't happen
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases in GetSlot.
                return 4;
            }
        }

        private static NodeFactory factory = null;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraUpdateCubeGrant, Builder> Factory
        {
            get
            {
                // NodeFactory is created on first access and reused from the static field
                // afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// The nullable flag has three meanings: null keeps the current Dimension, true replaces it
        /// with a new Dimension keyword, and false removes it. Update, Any and Cube are passed
        /// unchanged to OraEmit, and TrackCopy is then called with the new node and the token
        /// source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraUpdateCubeGrant Copy(bool? dimension = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Option<OraKeyword> newDimension = Dimension;
            if (dimension.HasValue)
            {
                if (dimension.Value)
                {
                    newDimension = (Option<OraKeyword>)(OraKeyword)Keyword.Dimension;
                }
                else
                {
                    newDimension = Option.Empty;
                }
            }
            var copy = OraEmit.Instance.CreateUpdateCubeGrant(Update, Any, Cube, newDimension);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, including the optional Dimension, goes through the context, so
            // replacements apply per child before OraEmit builds the new node.
            return OraEmit.Instance.CreateUpdateCubeGrant(ctx.Apply<SqlKeyword>(Update), ctx.Apply<SqlKeyword>(Any), ctx.Apply<SqlKeyword>(Cube), ctx.Apply<OraKeyword>(Dimension));
        }

        #region NodeFactory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new private class NodeFactory : Factory<OraUpdateCubeGrant, Builder>
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override OraUpdateCubeGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraUpdateCubeGrant(ref location);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override OraUpdateCubeGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraUpdateCubeGrant(text);
            }

            public override Builder CreateBuilder(OraUpdateCubeGrant node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Serializer.Key returns this value to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723779684137L;

        public const string NodeName = "UpdateCubeGrant";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        new internal class Serializer : CompoundSerializer<OraUpdateCubeGrant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraUpdateCubeGrant node, SerializerContext ctx)
            {
                // The write order Update, Any, Cube, Dimension must match the read order in
                // CreateObject.
                ctx.Write(node.Update);

                ctx.Write(node.Any);

                ctx.Write(node.Cube);

                node.Dimension.Serialize(ctx);
            }

            protected override OraUpdateCubeGrant CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three ctx.Read calls and then
                // Option.Read consume the data in the order WriteChildren wrote it, and each cast
                // must match its position.
                return new OraUpdateCubeGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<OraKeyword>.Read(ctx), new int());
            }
        }

        #endregion

        #region Builder

        /// <remarks>
        /// update cube &lt;cube_name&gt; [ dimension &lt;dimension_name&gt; ];  
        /// 	
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<OraUpdateCubeGrant>
        {

            /// <summary>
            /// Null means keep Dimension as the origin has it, or pass null as is to OraEmit when
            /// there is no origin; true means present and false means absent.
            /// </summary>
            private bool? dimension;

            public Builder(OraUpdateCubeGrant origin = null)
                : base(origin)
            {
                // Only a present Dimension is recorded, as true. An origin without a Dimension
                // leaves the flag null, which Copy treats as keeping the existing empty value.
                if (origin != null)
                {
                    if( origin.Dimension.HasValue)
                    {
                        dimension = origin.Dimension.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get { return OraConstants.UpdateCubeGrant; }
            }

            public bool? Dimension
            { 
                get 
                {
                    return dimension; 
                }
                set 
                {
                    dimension = value;
                    // Runs on every assignment, even when the value is unchanged.
                    SetModified();
                }
            }

            protected override OraUpdateCubeGrant BuildImpl()
            {
                // With an origin, the build is a copy that applies only the Dimension flag.
                // Without an origin, OraEmit builds the node from the flag and the builder's
                // Comments, and an ArgumentNullException is rethrown as the exception
                // GetMissingMemberException returns.
                if(Origin != null)
                {
                    return Origin.Copy(dimension, CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.UpdateCubeGrant(dimension, Comments);
                }
                catch(ArgumentNullException anex)
                {
                    throw GetMissingMemberException(anex);
                }
            }
        }

        #endregion
    }
}
