/*
 * Represents the DB2 NOLOG importing option as an immutable node that pairs the NOLOG keyword with
 * an on/off mode keyword. The validating constructors reject null members, Copy and Replace
 * rebuild the node through Db2Emit, and the Serializer stores the two keywords in slot order. The
 * nested Builder edits only the mode, as an OnOffModeKeyword enum value, and turns it back into a
 * keyword node when it builds.
 */
namespace Miberia.DB2.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// Node type NoLogOption.
    /// <code>
    /// Grammar:
    ///   | NoLogOption ( NOLOG->NOLOG, Mode->OnOffModeKeyword )
    /// </code>
    public class Db2NoLogOption : Db2ImportingOption
    {
        public readonly Db2Keyword NOLOG;
        /// <summary>
        /// Mode is stored as a keyword node, while Copy and the Builder work with its
        /// OnOffModeKeyword kind.
        /// </summary>
        public readonly Db2OnOffModeKeyword Mode;

        /// <summary>The name of this node type.</summary>
        public const String NodeName = "NoLogOption";

        /// <summary>
        /// Validation runs in the constructor initializer. It throws or returns true, so nOLOG
        /// passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2NoLogOption(Db2Keyword nOLOG, Db2OnOffModeKeyword mode)
        : this(MemberValidation(nOLOG, mode)? nOLOG: default, mode, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(Db2Keyword nOLOG, Db2OnOffModeKeyword mode)
        {
            // NOLOG is checked before Mode; if both are null, ParamName is "NOLOG".
            string message = (nOLOG == null? "NOLOG": mode == null? "Mode": default);
            if (message != null)
            {
                throw new System.ArgumentNullException(message, "Db2NoLogOption must not contain null members."); 
            }

            return true;
        }

        /// <summary>
        /// Assigns with no null check; the Serializer's CreateObject rebuilds nodes through this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2NoLogOption(Db2Keyword nOLOG, Db2OnOffModeKeyword mode, int __filler)
        : base(0)
        {
            this.NOLOG = nOLOG;
            this.Mode = mode;
        }

        [ExcludeFromCodeCoverage]
        internal Db2NoLogOption(Db2Keyword nOLOG, Db2OnOffModeKeyword mode, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(nOLOG, mode)? nOLOG: default, mode)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2NoLogOption(ref LocationInfo locationInfo, Db2Keyword nOLOG, Db2OnOffModeKeyword mode)
        : base(ref locationInfo, false)
        {
            this.NOLOG = nOLOG;
            this.Mode = mode;
        }

        /// <summary>
        /// The error-node constructors leave NOLOG and Mode null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2NoLogOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2NoLogOption(Zenletia.Common.AST.Sequence<PlainAtom> text)
        : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2NoLogOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected  Db2NoLogOption(PlainAtom node)
        : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.NoLogOption;

        /// <summary>
        /// Slot 0 is NOLOG and slot 1 is Mode, matching SlotCount 2. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(this.NOLOG),
            1 => slot.Fill(this.Mode),
            _ => throw new System.ArgumentException("Index out of bounds"),
        };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<Db2NoLogOption, Builder> Factory
        {
            get
            {
                return factory ??= new NodeFactory();
            }
        }
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public Db2NoLogOption Copy(
              System.Nullable<OnOffModeKeyword> mode = default
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A mode without a value keeps this node's Mode node; a value creates a new keyword
            // through Db2Emit.Instance.OnOffModeKeyword. NOLOG is always reused.
            var newNode = Db2Emit.Instance.CreateNoLogOption(this.NOLOG, !mode.HasValue? this.Mode: Db2Emit.Instance.OnOffModeKeyword(mode.Value));
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both keywords go through the replacer context, and a new node is always emitted.
            return Db2Emit.Instance.CreateNoLogOption(ctx.Apply(this.NOLOG), ctx.Apply(this.Mode));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<Db2NoLogOption, Builder>
        {

            protected override Db2NoLogOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2NoLogOption(ref location);
            }

            protected override Db2NoLogOption CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new Db2NoLogOption(text);
            }

            public override Builder CreateBuilder(Db2NoLogOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<Db2NoLogOption>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(Db2NoLogOption node, SerializerContext ctx)
            {
                // Written as NOLOG then Mode, the order CreateObject reads them back.
                ctx.Write(node.NOLOG);
                ctx.Write(node.Mode);
            }

            protected override Db2NoLogOption CreateObject(SerializerContext ctx)
            {
                return new Db2NoLogOption((Db2Keyword)ctx.Read(), (Db2OnOffModeKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Returned as Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723740432660L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2NoLogOption>
        {
            /// <summary>
            /// A builder made without an origin keeps default(OnOffModeKeyword) here until Mode is
            /// set.
            /// </summary>
            private OnOffModeKeyword mode;
            public Builder(Db2NoLogOption origin = null): base(origin) 
            {
                if (origin != null)
                {
                    // Casts the origin keyword's Kind to the enum, so the builder starts from the
                    // node's current mode.
                    this.mode = (OnOffModeKeyword) origin.Mode.Kind;
                }
            }

            public override Int32 TypeId {
                get { return Db2Constants.NoLogOption; }
            }

            public OnOffModeKeyword Mode
            {
                get { return this.mode; }
                set 
                {
                    var __old = this.Origin; 
                    this.mode = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// The enum field always converts to a Nullable that has a value, so copying from an
            /// origin always emits a new Mode keyword even when the mode is unchanged. Without an
            /// origin, Db2Emit builds the node from mode and Comments, and an ArgumentNullException
            /// becomes the builder's missing-member exception.
            /// </summary>
            protected override Db2NoLogOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(mode, this.CopyTrackerToken);
                }

                try
                {
                    return Db2Emit.Instance.NoLogOption(mode, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
