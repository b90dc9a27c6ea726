/*
 * Models a grant node made of the four keywords Use, Any, Job and Resource, all of them required.
 * The keywords are held in readonly fields and exposed as four slots in that order. The internal
 * constructors null-check every keyword before chaining to protected constructors that only store
 * them, and further protected constructors create error nodes or build from error text. Copy and
 * Replace build new nodes through OraEmit rather than changing this one. The nested Serializer
 * writes the four keywords in slot order and reads them back in that order, and the Builder has no
 * settable members, so it either copies its origin or asks OraEmit for a new node.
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
    /// use any job resource;  -- network access
	/// </remarks>
	public class OraUseAnyJobResourceGrant : OraCompound, ISqlGrant
    {
        public readonly SqlKeyword Use;
        public readonly SqlKeyword Any;
        /// <summary>
        /// Job is typed OraKeyword while the other three are SqlKeyword; MemberValidation, Replace
        /// and CreateObject all use that same type for it.
        /// </summary>
        public readonly OraKeyword Job;
        public readonly SqlKeyword Resource;

        /// <summary>
        /// The conditional always yields use because MemberValidation throws rather than returning
        /// false; placing the call in the initializer validates before any field is assigned. The
        /// new int() argument is 0 and only picks the protected overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraUseAnyJobResourceGrant(SqlKeyword use, SqlKeyword any, OraKeyword job, SqlKeyword resource)
            : this(MemberValidation(use, any, job, resource) ? use : default, any, job, resource, new int())
        {
            // satisfy ifs
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword use, SqlKeyword any, OraKeyword job, SqlKeyword resource)
        {
            // Checks run Use, Any, Job, Resource, so only the first null is reported; with use and
            // any present and job and resource null, the exception names "Job".
            var parameterName = (use == null ? "Use" :
                                (any == null ? "Any" :
                                (job == null ? "Job" :
                                (resource == null ? "Resource" : null))))
            ;
            if(parameterName!=null)
            {
                throw new ArgumentNullException(parameterName, "OraUseAnyJobResourceGrant must not contain null members.");
            }
            return true;
        }


        /// <summary>
        /// Assigns without validation and passes 0 to the base; the serializer's CreateObject uses
        /// this overload, so deserialized nodes do not pass through MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraUseAnyJobResourceGrant(SqlKeyword use, SqlKeyword any, OraKeyword job, SqlKeyword resource, int __filler)
            : base(0)
        {
            Use = use;
            Any = any;
            Job = job;
            Resource = resource;
        }

        /// <summary>
        /// Validates as above, then forwards the location to the protected location constructor,
        /// which passes false as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraUseAnyJobResourceGrant(SqlKeyword use, SqlKeyword any, OraKeyword job, SqlKeyword resource, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(use, any, job, resource) ? use : default, any, job, resource)
        {
            // satisfy ifs
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraUseAnyJobResourceGrant(ref LocationInfo locationInfo, SqlKeyword use, SqlKeyword any, OraKeyword job, SqlKeyword resource)
            : base(ref locationInfo, false)
        {
            Use = use;
            Any = any;
            Job = job;
            Resource = resource;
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
        protected OraUseAnyJobResourceGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Protected constructor for converting error nodes to non-error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraUseAnyJobResourceGrant(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error-node constructor with no members set; NodeFactory.CreateErrorNode uses it when
        /// given a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraUseAnyJobResourceGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        /// <summary>
        /// Node's value constructor. This constructor doesn't copy the objects, 
        /// so it must be used explicitly. End users should prefer <see cref="Factory"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraUseAnyJobResourceGrant(PlainAtom node)
            : base(node)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.UseAnyJobResourceGrant;
            }
        }

        /// <summary>
        /// The case order must match SlotCount, WriteChildren and CreateObject; an index outside 0
        /// to 3 throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Use);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(Job);
                case 3: return slot.Fill(Resource);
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
        public static Factory<OraUseAnyJobResourceGrant, Builder> Factory
        {
            get
            {
                // NodeFactory is created on first access and cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Copy takes no member overrides, so the copy carries the same four keywords; TrackCopy is
        /// then called with the copy and the token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraUseAnyJobResourceGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateUseAnyJobResourceGrant(Use, Any, Job, Resource);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword passes through the context, so a replacement for any one of them
            // appears in the new node that OraEmit builds.
            return OraEmit.Instance.CreateUseAnyJobResourceGrant(ctx.Apply<SqlKeyword>(Use), ctx.Apply<SqlKeyword>(Any), ctx.Apply<OraKeyword>(Job), ctx.Apply<SqlKeyword>(Resource));
        }

        #region NodeFactory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new private class NodeFactory : Factory<OraUseAnyJobResourceGrant, Builder>
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override OraUseAnyJobResourceGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraUseAnyJobResourceGrant(ref location);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override OraUseAnyJobResourceGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraUseAnyJobResourceGrant(text);
            }

            public override Builder CreateBuilder(OraUseAnyJobResourceGrant node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Serializer.Key returns this value to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723779686018L;

        public const string NodeName = "UseAnyJobResourceGrant";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        new internal class Serializer : CompoundSerializer<OraUseAnyJobResourceGrant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraUseAnyJobResourceGrant node, SerializerContext ctx)
            {
                // The write order must stay Use, Any, Job, Resource to match CreateObject.
                ctx.Write(node.Use);

                ctx.Write(node.Any);

                ctx.Write(node.Job);

                ctx.Write(node.Resource);
            }

            protected override OraUseAnyJobResourceGrant CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the four ctx.Read calls return the
                // keywords in the order they were written, and each cast must match its position.
                return new OraUseAnyJobResourceGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), new int());
            }
        }

        #endregion

        #region Builder

        /// <remarks>
        /// use any job resource;  -- network access
        /// 	
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<OraUseAnyJobResourceGrant>
        {
            /// <summary>
            /// Nothing is captured from the origin because every member is fixed; the origin passed
            /// to the base is what BuildImpl later reads as Origin.
            /// </summary>
            public Builder(OraUseAnyJobResourceGrant origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return OraConstants.UseAnyJobResourceGrant; }
            }

            protected override OraUseAnyJobResourceGrant BuildImpl()
            {
                // With an origin, the result is an unmodified copy tracked with CopyTrackerToken.
                // Without one, OraEmit builds the node from the builder's Comments alone, and an
                // ArgumentNullException from that call is turned into the exception
                // GetMissingMemberException returns.
                if(Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.UseAnyJobResourceGrant(Comments);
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
