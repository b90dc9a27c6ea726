/*
 * An immutable syntax-tree node holding one GPKeyword child, derived from the external-table
 * execute-location option base. A null keyword is rejected by the internal constructors before
 * they delegate to protected ones that store it, while the remaining protected constructors
 * produce error nodes with no child. The child is exposed as a single slot, and new nodes come
 * from GPEmit when copying or replacing. A fixed key identifies the node to its serializer, and
 * the nested Builder either copies its origin or asks GPEmit to create the node from comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast
{
    public class GPExecuteLocationMaster : GPExternalTableExecuteLocationOption
    {
        /// <summary>
        /// Set by every non-error constructor and null in the error forms.
        /// </summary>
        public readonly GPKeyword Master;

        public const string NodeName = "ExecuteLocationMaster";

        #region constructors

        /// <summary>
        /// Because MemberValidation returns true or throws, the ternary always yields master; it
        /// only makes the check run before this constructor chains on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPExecuteLocationMaster(GPKeyword master)
            :this(MemberValidation(master) ? master : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(GPKeyword master)
        {
            // Throws ArgumentNullException named "Master" when the keyword is null; there is no
            // false return.
            if (master == null) throw new ArgumentNullException("Master", "GPExecuteLocationMaster must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter is not read; it distinguishes this overload, which stores the keyword
        /// unchecked and passes 0 to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationMaster(GPKeyword master, int __filler)
        : base(0)
        {
            Master = master;
        }

        [ExcludeFromCodeCoverage]
        internal GPExecuteLocationMaster(GPKeyword master, ref LocationInfo locationInfo)
        :this(ref locationInfo, MemberValidation(master) ? master : null)
        {
        }

        /// <summary>
        /// Stores the keyword with a recorded location and a false error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationMaster(ref LocationInfo locationInfo, GPKeyword master)
            : base(ref locationInfo, false)
        {
            Master = master;
        }

        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationMaster(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
		
        /// <summary>
        /// Error form from raw text, used by NodeFactory; Master is not set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPExecuteLocationMaster(Sequence<PlainAtom> text)
            : base(text) { }
		
        /// <summary>
        /// Error form with a location and the error flag set to true, also used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPExecuteLocationMaster(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected GPExecuteLocationMaster(PlainAtom node)
            : base(node) { }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return GPConstants.ExecuteLocationMaster; }
        }

        /// <summary>
        /// Only index 0 is valid and yields Master; anything else throws, matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0)
            {
			    return slot.Fill(Master);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        /// <summary>
        /// Serves as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723827920928L;
        private static NodeFactory factory;

        /// <summary>
        /// Creates the NodeFactory lazily on the first read and reuses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<GPExecuteLocationMaster, Builder> Factory
        {
            get
            {
                if(factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// GPEmit builds a new node from the same keyword, and TrackCopy then records the copy
        /// against this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GPExecuteLocationMaster Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = GPEmit.Instance.CreateExecuteLocationMaster(Master);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// The replaced child goes into a new node built by GPEmit; this node is not modified.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return GPEmit.Instance.CreateExecuteLocationMaster(
                ctx.Apply(Master)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPExecuteLocationMaster, Builder>
        {
            protected override GPExecuteLocationMaster CreateErrorNode(ref LocationInfo location)
            {
                return new GPExecuteLocationMaster(ref location);
            }

            protected override GPExecuteLocationMaster CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new GPExecuteLocationMaster(text);
            }
			
            public override Builder CreateBuilder(GPExecuteLocationMaster node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<GPExecuteLocationMaster>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

			/// <summary>
			/// The single child is written here and read back in CreateObject, which uses the
			/// unchecked filler constructor.
			/// </summary>
			protected override void WriteChildren(GPExecuteLocationMaster node, SerializerContext ctx)
            {
                ctx.Write(node.Master);
            }

            protected override GPExecuteLocationMaster CreateObject(SerializerContext ctx)
            {
                return new GPExecuteLocationMaster((GPKeyword)ctx.Read(), 0);
            }
		}

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPExecuteLocationMaster>
        {
            public Builder(GPExecuteLocationMaster origin = null) : base(origin)  { }

            public override int TypeId
            {
                get
                {
                    return GPConstants.ExecuteLocationMaster;
                }
            }

            /// <summary>
            /// Copies the Origin with this builder's copy-tracker token when one is set. Otherwise
            /// GPEmit builds the node from Comments only, and an ArgumentNullException from it is
            /// turned into the builder's missing-member exception.
            /// </summary>
            protected override GPExecuteLocationMaster BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try {
                    return GPEmit.Instance.ExecuteLocationMaster(
                        Comments);
                }
                catch(ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
			
		}
    }
}
