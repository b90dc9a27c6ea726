/*
 * Represents a two-child grant node made of the Alter and System keywords, held in readonly
 * fields. The validating constructors check both members for null and then chain to constructors
 * that assign them. Error nodes come from the nested factory and have no children set. GetSlot
 * exposes Alter then System, and the serializer writes and reads in that same order. The Builder
 * has no settable members, so it only copies an origin or asks the emitter for a fresh node with
 * comments.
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
    /// Represents the AlterSystemGrant node
    /// </summary>
    public class OraAlterSystemGrant : OraCompound, ISqlGrant
    {
        public readonly SqlKeyword Alter;
        /// <summary>
        /// Inside this class the field named System hides the System namespace, which is why this
        /// file writes global::System for exception types.
        /// </summary>
        public readonly SqlKeyword System;
        public const string NodeName = "AlterSystemGrant";

        /// <summary>
        /// Created on the first read of Factory and then reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723779169746L;

        /// <summary>
        /// MemberValidation runs within the this(...) initializer and returns true or throws, so
        /// alter is always what gets passed on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSystemGrant(SqlKeyword alter, SqlKeyword system)
            : this((MemberValidation(alter, system))?(alter):(null), system, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword system)
        {
            // Reports the first null member in the order Alter, System. If both are null, the
            // exception names "Alter".
            string exceptionMsg = (alter == null) ? ("Alter")
                                : (system == null) ? ("System")
                                : null;

            if (exceptionMsg != null)
            {
                throw new global::System.ArgumentNullException(exceptionMsg, "OraAlterSystemGrant must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the fields without checks; the int only gives this constructor a signature apart
        /// from the validating one. The serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSystemGrant(SqlKeyword alter, SqlKeyword system, int __filler)
            : base(0)
        {
            this.Alter = alter;
            this.System = system;
        }

        /// <summary>
        /// Validating variant that also keeps the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSystemGrant(SqlKeyword alter, SqlKeyword system, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(alter, system))?(alter):(null), system) 
        {
        }

        /// <summary>
        /// Passes false as the base flag for a normal, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterSystemGrant (ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword system)
            : base(ref locationInfo, false)
        {
            this.Alter = alter;
            this.System = system;
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterSystemGrant(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// Text-based error node from NodeFactory; both fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterSystemGrant(Sequence<PlainAtom> text) 
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node from NodeFactory: passes true to the base and assigns neither
        /// field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterSystemGrant (ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterSystemGrant(PlainAtom node)
            : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.AlterSystemGrant; }
        }

        /// <summary>
        /// Index 0 is Alter and 1 is System. Anything else throws, which matches SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Alter);
                case 1:
                    return slot.Fill(System);
                default:
                    throw new global::System.ArgumentException("Index out of bounds");
            }            
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { 
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterSystemGrant, OraAlterSystemGrant.Builder> Factory
        {
            get 
            { 
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// No child can be swapped here; the copy gets the same two keyword references, and
        /// TrackCopy records it against the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterSystemGrant Copy (ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateAlterSystemGrant(Alter,System);
            TrackCopy (copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx)
        {
            // Both keywords go through ctx.Apply before a new node is built.
            return OraEmit.Instance.CreateAlterSystemGrant(ctx.Apply(Alter),ctx.Apply(System));
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterSystemGrant, OraAlterSystemGrant.Builder>
        {

            protected override OraAlterSystemGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterSystemGrant(ref location);
            }

            protected override OraAlterSystemGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterSystemGrant(text);
            }

            public override OraAlterSystemGrant.Builder CreateBuilder(OraAlterSystemGrant node)
            {
                return new OraAlterSystemGrant.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate for discovery by composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterSystemGrant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraAlterSystemGrant node, SerializerContext ctx)
            {
				// Must stay in the same order as the reads in CreateObject.
				ctx.Write(node.Alter);
				ctx.Write(node.System);
            }

            protected override OraAlterSystemGrant CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first Read yields Alter and the
                // second yields System.
                return new OraAlterSystemGrant((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterSystemGrant>
        {
            /// <summary>
            /// The builder keeps no members of its own; the origin is handed to the base.
            /// </summary>
            public Builder(OraAlterSystemGrant origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return OraConstants.AlterSystemGrant; }
            }

			
            protected override OraAlterSystemGrant BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, building is just a tracked copy of it.
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the collected Comments reach the emitter.
                    return OraEmit.Instance.AlterSystemGrant(Comments);
                }
                catch (global::System.ArgumentNullException e)
                {
                    // An ArgumentNullException from the emitter is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
