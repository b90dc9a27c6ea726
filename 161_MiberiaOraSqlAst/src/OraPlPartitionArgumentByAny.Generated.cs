/*
 * Represents a parsed partition argument that holds a single keyword node in the read-only field
 * Any, and derives from the abstract OraPlPartitionArgumentByValue. Nodes come from internal
 * constructors that reject a null keyword, from error constructors that carry a location or raw
 * text, or from the serializer, which skips the null check. Tree walkers reach the keyword through
 * slot 0. Copy and Replace rebuild the node through OraEmit.Instance. The nested Builder either
 * copies an origin node or asks OraEmit for a node given only the collected comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>Ast of the PlPartitionArgumentByAny production.</summary>
#pragma warning disable CA1001
    public partial class OraPlPartitionArgumentByAny : OraPlPartitionArgumentByValue
#pragma warning restore CA1001
    {
        /// <summary>The constant name for the production represented by 'OraPlPartitionArgumentByAny' on this or any derived class.</summary>
        public new const string NodeName = @"PlPartitionArgumentByAny";
        
        #region Factory
        /// <summary>
        /// Creates the shared NodeFactory on first access and reuses it on every later access.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlPartitionArgumentByAny, OraPlPartitionArgumentByAny.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        /// <summary>Contains the custom AST instantiation logic.</summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlPartitionArgumentByAny, Builder>
        {
            /// <summary>
            /// Produces a node flagged as an error at the given location, through the constructor
            /// that passes isError true to the base.
            /// </summary>
            protected override OraPlPartitionArgumentByAny CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlPartitionArgumentByAny(ref location);
            }

            /// <summary>
            /// Produces an error node from raw text atoms when no structured members are available.
            /// </summary>
            protected override OraPlPartitionArgumentByAny CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlPartitionArgumentByAny(text);
            }

            /// <summary>
            /// Seeds the builder with the node, so that its BuildImpl takes the copy-from-origin
            /// path.
            /// </summary>
            public override Builder CreateBuilder(OraPlPartitionArgumentByAny node)
            {
                return new Builder(node);
            }
        }
        #endregion // Factory

#pragma warning disable CA1000
        #pragma warning disable CA1002
        #pragma warning disable CA1819
        #region Constructor
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes any
        /// unchanged to the storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlPartitionArgumentByAny(SqlKeyword any)
            : this(MemberValidation(any) ? any : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword any)
        {
            // Names the missing member, so the ArgumentNullException reports "Any" as its
            // parameter name when the keyword is null.
            string missingMemberId =
                any == null ? "Any" : null;

            if (missingMemberId != null)
            {
                throw new ArgumentNullException(missingMemberId, "OraPlPartitionArgumentByAny must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The int argument only separates this overload from the validating one, and its value is
        /// ignored. This constructor stores without a null check, which lets the serializer
        /// recreate nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlPartitionArgumentByAny(SqlKeyword any, int __filler) : base (0)
        {
            Any = any;
        }
        #endregion //Constructor

        #pragma warning restore CA1819
        #pragma warning restore CA1002
        #pragma warning restore CA1000

        #region ErrorConstructors
        #pragma warning disable CA1000
        #pragma warning disable CA1002
        /// <summary>
        /// Runs the same null check as the plain constructor, then stores the keyword with a
        /// location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlPartitionArgumentByAny(SqlKeyword any, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(any) ? any : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlPartitionArgumentByAny(ref LocationInfo locationInfo, SqlKeyword any) : base(ref locationInfo, false)
        {
            Any = any;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves instead of having it fixed to true
        /// or false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlPartitionArgumentByAny(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlPartitionArgumentByAny(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlPartitionArgumentByAny(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlPartitionArgumentByAny(PlainAtom node) : base(node)
        {
        }
        #pragma warning restore CA1002
        #pragma warning restore CA1000
        #endregion //ErrorConstructors

        #region Navigation
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.PlPartitionArgumentByAny; }
        }

        /// <summary>
        /// Slot 0 is the only child, and any other index throws, in line with SlotCount returning
        /// 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Any);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        #endregion //Navigation

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        
public readonly SqlKeyword Any;

        #region Serializer
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition can discover this
        /// serializer.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer: CompoundSerializer<OraPlPartitionArgumentByAny>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraPlPartitionArgumentByAny node, SerializerContext ctx)
            {
                ctx.Write(node.Any);
            }

            /// <summary>
            /// Reads back the single child written by WriteChildren and uses the non-validating
            /// constructor, so a null that is read back is stored rather than rejected.
            /// </summary>
            protected override OraPlPartitionArgumentByAny CreateObject(SerializerContext ctx)
            {
                return new OraPlPartitionArgumentByAny((SqlKeyword)ctx.Read(), 0);
            }
        }
        #endregion //Serializer

        #region Methods
        /// <summary>
        /// Rebuilds the node through OraEmit.Instance with the same Any reference, then records the
        /// copy with TrackCopy and the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlPartitionArgumentByAny Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = OraEmit.Instance.CreatePlPartitionArgumentByAny(Any);

            TrackCopy(clone, trackerTokenSource);
            return clone;
        }
        #endregion //Methods

#pragma warning disable CA1822
#pragma warning disable IDE0060
#pragma warning disable CA1822
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Emits a new node from whatever the replacer context returns for Any.
            return OraEmit.Instance.CreatePlPartitionArgumentByAny(ctx.Apply(Any));
        }
#pragma warning restore CA1822
#pragma warning restore IDE0060
#pragma warning restore CA1822

        
        /// <summary>
        /// This key is reported by Serializer. The hash-range node uses a different constant.
        /// </summary>
        const long uniqueKey = 639276723780546414L;

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlPartitionArgumentByAny>
        {
            #pragma warning disable CS8618
            public Builder(OraPlPartitionArgumentByAny origin = null) : base(origin)
            {
            }
            #pragma warning restore CS8618

            public override int TypeId
            {
                get { return OraConstants.PlPartitionArgumentByAny; }
            }

            /// <summary>
            /// The builder offers no setter for Any. With an origin, it returns a copy carrying the
            /// builder's tracker token. Without an origin, it asks OraEmit for a node given only
            /// Comments and rethrows any ArgumentNullException as the exception that
            /// GetMissingMemberException builds from it.
            /// </summary>
            protected override OraPlPartitionArgumentByAny BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.PlPartitionArgumentByAny(Comments);
                }
                catch (ArgumentNullException ae)
                {
                    throw GetMissingMemberException(ae);
                }
            }
        }
        #endregion //Builder
    }
}
