/*
 * Defines an AST node for a DB2 importing option made of a REMOTESOURCE keyword and a mode
 * keyword. The internal constructors null-check both children before chaining to constructors that
 * store them. GetSlot exposes REMOTESOURCE then Mode, and the Serializer writes and reads them in
 * that order. Only Mode can be edited: Copy reuses this node's REMOTESOURCE keyword, and the
 * Builder holds only Mode. Without an origin, the Builder passes Mode and its Comments to Db2Emit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{   [ExcludeFromCodeCoverage]
    public class Db2RemoteSourceOption : Db2ImportingOption
    {
        public readonly Db2Keyword REMOTESOURCE;
        public readonly Db2LocalYesGZipLZ4Keyword Mode;

        public const string NodeName = "RemoteSourceOption";

        /// <summary>
        /// MemberValidation returns true or throws, so rEMOTESOURCE passes through unchanged once
        /// both children are known to be non-null.
        /// </summary>
        internal Db2RemoteSourceOption(Db2Keyword rEMOTESOURCE, Db2LocalYesGZipLZ4Keyword mode)
            : this(MemberValidation(rEMOTESOURCE, mode) ? rEMOTESOURCE : null, mode, 0)
        {
        }

        private static bool MemberValidation(Db2Keyword rEMOTESOURCE, Db2LocalYesGZipLZ4Keyword mode)
        {
            // REMOTESOURCE is checked before Mode, so when both are null the exception names
            // REMOTESOURCE.
            string paramName = (rEMOTESOURCE == null) ? "REMOTESOURCE" : (mode == null) ? "Mode" : null;
            if (paramName != null) throw new ArgumentNullException(paramName, "Db2RemoteSourceOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked store chosen by the unused int; the Serializer calls this constructor.
        /// </summary>
        protected Db2RemoteSourceOption(Db2Keyword rEMOTESOURCE, Db2LocalYesGZipLZ4Keyword mode, int __filler)
            : base(0)
        {
            REMOTESOURCE = rEMOTESOURCE;
			Mode = mode;
        }

        internal Db2RemoteSourceOption(Db2Keyword rEMOTESOURCE, Db2LocalYesGZipLZ4Keyword mode, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(rEMOTESOURCE, mode) ? rEMOTESOURCE : null, mode)
        {
        }

        protected Db2RemoteSourceOption(ref LocationInfo locationInfo, Db2Keyword rEMOTESOURCE, Db2LocalYesGZipLZ4Keyword mode)
            : base(ref locationInfo, false)
        {
            REMOTESOURCE = rEMOTESOURCE;
			Mode = mode;
        }

        protected Db2RemoteSourceOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        
        /// <summary>
        /// Error node built from raw text; both children stay null.
        /// </summary>
        protected internal Db2RemoteSourceOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        protected internal Db2RemoteSourceOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected Db2RemoteSourceOption(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType { get { return Db2Constants.RemoteSourceOption; } }

        /// <summary>
        /// Index 0 is REMOTESOURCE and 1 is Mode, consistent with SlotCount of 2; other indices
        /// throw.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(REMOTESOURCE);
			if (index == 1) return slot.Fill(Mode);
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount { get { return 2; } }

        private class NodeFactory : Factory<Db2RemoteSourceOption, Builder>
        {
            protected override Db2RemoteSourceOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2RemoteSourceOption(ref location);
            }

            protected override Db2RemoteSourceOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2RemoteSourceOption(text);
            }

            public override Builder CreateBuilder(Db2RemoteSourceOption node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        public static Factory<Db2RemoteSourceOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// There is no keyword parameter, so the copy keeps this node's REMOTESOURCE; a null mode
        /// keeps the current Mode.
        /// </summary>
        public Db2RemoteSourceOption Copy(Db2LocalYesGZipLZ4Keyword mode = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateRemoteSourceOption(this.REMOTESOURCE, mode ?? this.Mode);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, Replace passes REMOTESOURCE through the replacer context too, so a
        /// replacement can change that child.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateRemoteSourceOption(ctx.Apply(this.REMOTESOURCE), ctx.Apply(this.Mode));
        }

        #region Node data for serialization

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = unchecked(639276723740461231L);

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2RemoteSourceOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(Db2RemoteSourceOption node, SerializerContext ctx)
            {
                // CreateObject reads these back in the same order.
                ctx.Write(node.REMOTESOURCE);
				ctx.Write(node.Mode);
            }

            protected override Db2RemoteSourceOption CreateObject(SerializerContext ctx)
            {
                return new Db2RemoteSourceOption((Db2Keyword)ctx.Read(), (Db2LocalYesGZipLZ4Keyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2RemoteSourceOption>
        {
			/// <summary>
			/// Mode is the only builder member; REMOTESOURCE comes from the origin through Copy and
			/// is not passed to Db2Emit when no origin exists.
			/// </summary>
			private Db2LocalYesGZipLZ4Keyword mode;

            public Builder(Db2RemoteSourceOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    mode = origin.Mode;
                }
            }

            public override int TypeId { get { return Db2Constants.RemoteSourceOption; } }

			public Db2LocalYesGZipLZ4Keyword Mode
			{
				get { return mode; }
				set
				{
					// Null is allowed only when an origin exists, since Copy then keeps the
					// origin's Mode.
					if (Origin == null && value == null) throw new ArgumentNullException("value", "Mode value can't be null.");
					mode = value; SetModified();
				}
			}

            protected override Db2RemoteSourceOption BuildImpl()
            {
                if (Origin != null) return Origin.Copy(mode, CopyTrackerToken);
                try
                {
                    // Without an origin, only Mode and the builder's Comments are passed on, and
                    // any ArgumentNullException is translated below.
                    return Db2Emit.Instance.RemoteSourceOption(mode, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
