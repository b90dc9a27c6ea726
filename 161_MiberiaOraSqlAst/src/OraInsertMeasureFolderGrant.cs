/*
 * Models the INSERT ANY MEASURE FOLDER grant as a syntax-tree node with four required keywords.
 * INSERT and ANY are held as SqlKeyword, and MEASURE and FOLDER as OraKeyword. The internal
 * constructors reject any null keyword before protected constructors assign the readonly fields,
 * while the error constructors leave them null for the nested NodeFactory. The four children are
 * exposed through GetSlot in one fixed order, which the Serializer also follows for writing and
 * reading. Copy, Replace and the Builder produce new nodes through OraEmit.Instance.
 */
using Zenletia.Common.AST;
#pragma warning disable 0169 // Disable warning about private field not accessed
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents a <c>OraInsertMeasureFolderGrant</c> node
    /// </summary>
    public class OraInsertMeasureFolderGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// Node <c>Insert</c> representing the token 'INSERT'
        /// </summary>
        public readonly SqlKeyword Insert;
        /// <summary>
        /// Node <c>Any</c> representing the token 'ANY'
        /// </summary>
        public readonly SqlKeyword Any;
        /// <summary>
        /// Node <c>Measure</c> representing the token 'MEASURE'
        /// </summary>
        public readonly OraKeyword Measure;
        /// <summary>
        /// Node <c>Folder</c> representing the token 'FOLDER'
        /// </summary>
        public readonly OraKeyword Folder;

        /// <summary>
        /// The node name.
        /// </summary>
        public const string NodeName = "InsertMeasureFolderGrant";

        /// <summary>
        /// Cached NodeFactory, null until Factory is first read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Initializes this instance of <c>OraInsertMeasureFolderGrant</c> 
        /// with the given arguments.
        /// </summary>
        /// <param name="insert">The <c>Insert</c> node.</param>
        /// <param name="any">The <c>Any</c> node.</param>
        /// <param name="measure">The <c>Measure</c> node.</param>
        /// <param name="folder">The <c>Folder</c> node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInsertMeasureFolderGrant(SqlKeyword insert, SqlKeyword any, OraKeyword measure, OraKeyword folder)
            : this(MemberValidation(insert, any, measure, folder) ? insert : null, any, measure, folder, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming the first null keyword in the order Insert, Any,
        /// Measure, Folder, and otherwise returns true. For example, with only Measure and Folder
        /// null the reported name is Measure. Returning a bool lets it run inside the constructor
        /// initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(SqlKeyword insert, SqlKeyword any, OraKeyword measure, OraKeyword folder)
        {
            string exceptionMessage = insert == null ? "Insert"
                                    : any == null ? "Any"
                                    : measure == null ? "Measure"
                                    : folder == null ? "Folder"
                                    : null;

            if (exceptionMessage != null)
            {
                throw new ArgumentNullException(exceptionMessage,
                    "OraInsertMeasureFolderGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The extra int exists only to give a signature distinct from the validating constructor.
        /// Deserialization calls it directly, so no null check applies there.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInsertMeasureFolderGrant(SqlKeyword insert, SqlKeyword any, OraKeyword measure, OraKeyword folder, int __filler)
            :
            base(0)
        {
            this.Insert = insert;
            this.Any = any;
            this.Measure = measure;
            this.Folder = folder;
        }

        /// <summary>
        /// Runs MemberValidation before forwarding the four keywords and the LocationInfo to the
        /// protected location constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraInsertMeasureFolderGrant(SqlKeyword insert, SqlKeyword any, OraKeyword measure, OraKeyword folder, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(insert, any, measure, folder) ? insert : null, any, measure, folder)
        { }

        /// <summary>
        /// Stores the keywords and passes isError false, so the node counts as a normal parse
        /// result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInsertMeasureFolderGrant(ref LocationInfo locationInfo, SqlKeyword insert, SqlKeyword any, OraKeyword measure, OraKeyword folder)
            :
            base(ref locationInfo, false)
        {
            this.Insert = insert;
            this.Any = any;
            this.Measure = measure;
            this.Folder = folder;
        }

        /// <summary>
        /// The error flag is chosen by the derived caller; no keyword field is set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInsertMeasureFolderGrant(ref LocationInfo locationInfo, bool isError)
            :
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node over raw text atoms; Insert, Any, Measure and Folder all remain null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraInsertMeasureFolderGrant(Sequence<PlainAtom> text)
            :
            base(text)
        {
        }

        /// <summary>
        /// Error node for a location with isError true; the keyword fields stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraInsertMeasureFolderGrant(ref LocationInfo locationInfo)
            :
            base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Builds from one PlainAtom through the base; the four fields stay unassigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraInsertMeasureFolderGrant(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Builder.TypeId reports the same constant.
                return OraConstants.InsertMeasureFolderGrant;
            }
        }

        /// <summary>
        /// Index 0 is Insert, 1 Any, 2 Measure and 3 Folder, matching the Serializer's order;
        /// anything else throws ArgumentException. Adding a member means extending this switch and
        /// SlotCount together.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Insert);
                case 1:
                    return slot.Fill(this.Any);
                case 2:
                    return slot.Fill(this.Measure);
                case 3:
                    return slot.Fill(this.Folder);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            get
            {
                // Equal to the four cases in GetSlot.
                return 4;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraInsertMeasureFolderGrant, OraInsertMeasureFolderGrant.Builder> Factory
        {
            get
            {
                // The NodeFactory is built on the first call and the same instance is returned
                // after that.
                return (OraInsertMeasureFolderGrant.factory ?? (OraInsertMeasureFolderGrant.factory = new NodeFactory()));
            }
        }

        #region Serialization
        /// <summary>
        /// Serializer.Key exposes this value as the identifier for the node's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723779617868L;

        /// <summary>
        /// Registered through MEF as an ISerializerDelegate; the new modifier hides an inherited
        /// Serializer member.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<OraInsertMeasureFolderGrant>
        {

            public override Int64 Key
            {
                get { return OraInsertMeasureFolderGrant.uniqueKey; }
            }

            /// <summary>
            /// Writes each child with its own static type, SqlKeyword for the first two and
            /// OraKeyword for the last two, in slot order.
            /// </summary>
            protected override void WriteChildren(OraInsertMeasureFolderGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Insert);
                ctx.Write<SqlKeyword>(node.Any);
                ctx.Write<OraKeyword>(node.Measure);
                ctx.Write<OraKeyword>(node.Folder);
            }

            /// <summary>
            /// The four Read calls run left to right, so the casts line up with WriteChildren's
            /// order; swapping either side would cast a child to the wrong keyword type. The filler
            /// constructor skips MemberValidation.
            /// </summary>
            protected override OraInsertMeasureFolderGrant CreateObject(SerializerContext ctx)
            {
                return new OraInsertMeasureFolderGrant(
                    (SqlKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , (OraKeyword)ctx.Read()
                    , (OraKeyword)ctx.Read()
                    , 0);
            }
        }
        #endregion Serialization

        /// <summary>
        /// Creates a node from the current four keywords through OraEmit.Instance and records the
        /// copy via TrackCopy; a null token source is allowed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraInsertMeasureFolderGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraInsertMeasureFolderGrant node = OraEmit.Instance.CreateInsertMeasureFolderGrant
                (this.Insert, this.Any, this.Measure, this.Folder);
            base.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Produces a replacement node with each keyword passed through ctx.Apply, in slot order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateInsertMeasureFolderGrant(
                    ctx.Apply(this.Insert), ctx.Apply(this.Any), ctx.Apply(this.Measure), ctx.Apply(this.Folder));
        }

        /// <summary>
        /// Builder class for <c>OraInsertMeasureFolderGrant</c>.
        /// </summary>		
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraInsertMeasureFolderGrant>
        {
            /// <summary>
            /// Builder constructor.
            /// </summary>
            public Builder(OraInsertMeasureFolderGrant origin = null)
                :
                base(origin)
            {
            }
            /// <summary>
            /// Returns the builder type id.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return OraConstants.InsertMeasureFolderGrant;
                }
            }

            /// <summary>
            /// With an origin, returns its Copy carrying the builder's tracker token. Otherwise
            /// only the collected Comments are passed to OraEmit, and an ArgumentNullException from
            /// that call is rethrown through GetMissingMemberException.
            /// </summary>
            protected override OraInsertMeasureFolderGrant BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.InsertMeasureFolderGrant(
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #region Node factory

        /// <summary>
        /// Connects the generic Factory base to this type's error constructors and Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraInsertMeasureFolderGrant, OraInsertMeasureFolderGrant.Builder>
        {
            protected override OraInsertMeasureFolderGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraInsertMeasureFolderGrant(ref location);
            }
            protected override OraInsertMeasureFolderGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraInsertMeasureFolderGrant(text);
            }
            public override OraInsertMeasureFolderGrant.Builder CreateBuilder(OraInsertMeasureFolderGrant node)
            {
                return new OraInsertMeasureFolderGrant.Builder(node);
            }
        }
        #endregion Node factory
    }
}
