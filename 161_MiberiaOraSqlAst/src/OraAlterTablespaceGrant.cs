/*
 * Represents a two-child grant node made of the Alter and Tablespace keywords, held in readonly
 * fields. The validating constructors reject a null member and then chain to constructors that
 * assign both fields, while the error, text and atom constructors assign neither. GetSlot exposes
 * Alter then Tablespace, and the serializer writes and reads them in that order. The Builder has
 * nothing to set: it copies an origin when one is given, or otherwise asks the emitter for a new
 * node carrying the builder's comments.
 */
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents the AlterTablespaceGrant node
    /// </summary>
    public class OraAlterTablespaceGrant : OraCompound, ISqlGrant
    {
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Tablespace;
        public const string NodeName = "AlterTablespaceGrant";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723779171482L;

        /// <summary>
        /// The check sits in the chained initializer because a this(...) call allows no statements
        /// before it. MemberValidation either throws or returns true, so alter passes through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterTablespaceGrant(SqlKeyword alter, SqlKeyword tablespace)
            : this((MemberValidation(alter, tablespace))?(alter):(null), tablespace, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword tablespace)
        {
            // Names the first null member in the order Alter, Tablespace. For example, alter null
            // with tablespace set gives "Alter", and alter set with tablespace null gives
            // "Tablespace".
            string exceptionMsg = (alter == null) ? ("Alter")
                                : (tablespace == null) ? ("Tablespace")
                                : null;

            if (exceptionMsg != null)
            {
                throw new System.ArgumentNullException(exceptionMsg, "OraAlterTablespaceGrant must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked assignment of both fields; the int argument only separates this signature from
        /// the validating constructor. The serializer builds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterTablespaceGrant(SqlKeyword alter, SqlKeyword tablespace, int __filler)
            : base(0)
        {
            this.Alter = alter;
            this.Tablespace = tablespace;
        }

        /// <summary>
        /// Validating variant that also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterTablespaceGrant(SqlKeyword alter, SqlKeyword tablespace, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(alter, tablespace))?(alter):(null), tablespace) 
        {
        }

        /// <summary>
        /// Passes false to the base, marking a normal node rather than an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterTablespaceGrant (ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword tablespace)
            : base(ref locationInfo, false)
        {
            this.Alter = alter;
            this.Tablespace = tablespace;
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterTablespaceGrant(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// Error node built from raw text by NodeFactory; both fields remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterTablespaceGrant(Sequence<PlainAtom> text) 
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node from NodeFactory: passes true as the base flag and sets no
        /// fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterTablespaceGrant (ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterTablespaceGrant(PlainAtom node)
            : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.AlterTablespaceGrant; }
        }

        /// <summary>
        /// Index 0 is Alter and 1 is Tablespace. Any other index throws ArgumentException, so this
        /// switch and SlotCount must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Alter);
                case 1:
                    return slot.Fill(Tablespace);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }            
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { 
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterTablespaceGrant, OraAlterTablespaceGrant.Builder> Factory
        {
            get 
            { 
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Nothing can be swapped; the copy reuses the same two keyword references, and TrackCopy
        /// records it against the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterTablespaceGrant Copy (ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateAlterTablespaceGrant(Alter,Tablespace);
            TrackCopy (copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each keyword goes through ctx.Apply, and the results form a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateAlterTablespaceGrant(ctx.Apply(Alter),ctx.Apply(Tablespace));
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterTablespaceGrant, OraAlterTablespaceGrant.Builder>
        {

            protected override OraAlterTablespaceGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterTablespaceGrant(ref location);
            }

            protected override OraAlterTablespaceGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterTablespaceGrant(text);
            }

            public override OraAlterTablespaceGrant.Builder CreateBuilder(OraAlterTablespaceGrant node)
            {
                return new OraAlterTablespaceGrant.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so composition can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterTablespaceGrant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraAlterTablespaceGrant node, SerializerContext ctx)
            {
				// Keep this order identical to the reads in CreateObject.
				ctx.Write(node.Alter);
				ctx.Write(node.Tablespace);
            }

            protected override OraAlterTablespaceGrant CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the first Read yield Alter and the
                // second yield Tablespace.
                return new OraAlterTablespaceGrant((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterTablespaceGrant>
        {
            /// <summary>
            /// No member state is kept; the origin is handed to the base builder.
            /// </summary>
            public Builder(OraAlterTablespaceGrant origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return OraConstants.AlterTablespaceGrant; }
            }

			
            protected override OraAlterTablespaceGrant BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, building returns a tracked copy of it.
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the emitter receives only the collected Comments.
                    return OraEmit.Instance.AlterTablespaceGrant(Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException from the emitter is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
