/*
 * Represents a LOB compression node in the Oracle SQL syntax tree. It has two keyword children: a
 * compress keyword and a level keyword. Both are held in readonly fields, and generic tree code
 * sees them as slots 0 and 1. Internal constructors reject null children through MemberValidation,
 * while protected constructors store whatever they are given; the serializer and error-node
 * creation use the protected ones. Copy, Replace and the nested Builder make new nodes through
 * OraEmit. The Builder keeps only the level keyword and either copies its origin or emits a fresh
 * node. The nested Serializer writes and reads the two children in one fixed order.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraLobCompress : OraCompound
    {
        public readonly OraKeyword Compress;
        public readonly OraCriticalHighLowMediumNoneKeyword HighMediumLowKeyword;

        public const string NodeName = "LobCompress";

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// any field is set. When MemberValidation returns, it returns true, so the ternary always
        /// passes compress on. The zero third argument selects the storing overload below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal OraLobCompress(
                [System.Diagnostics.CodeAnalysis.AllowNull()]OraKeyword compress, 
                [System.Diagnostics.CodeAnalysis.AllowNull()]OraCriticalHighLowMediumNoneKeyword highMediumLowKeyword) : 
                this(MemberValidation(compress, highMediumLowKeyword)? compress : default(OraKeyword), 
                        highMediumLowKeyword, 
                        default(System.Int32))
        {
        }

        /// <summary>
        /// Reports the first null child by its member name, checking Compress before
        /// HighMediumLowKeyword, so with both null the exception names only Compress. The bool
        /// result lets the check sit in a ternary inside a constructor initializer, where
        /// statements cannot appear.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        static bool MemberValidation(
                        OraKeyword compress, 
                        OraCriticalHighLowMediumNoneKeyword highMediumLowKeyword)
        {
            System.String paramName;
            paramName = compress == default(OraKeyword)? "Compress" : highMediumLowKeyword == default(OraCriticalHighLowMediumNoneKeyword)? "HighMediumLowKeyword" : default(System.String);
            if (paramName != default(System.String))
            {
                throw new System.ArgumentNullException(paramName, "OraLobCompress must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// __filler only gives this overload a signature distinct from the validating constructor;
        /// both children are stored as given, nulls included, and zero goes to the base
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraLobCompress(
                [System.Diagnostics.CodeAnalysis.AllowNull()]OraKeyword compress, 
                [System.Diagnostics.CodeAnalysis.AllowNull()]OraCriticalHighLowMediumNoneKeyword highMediumLowKeyword, 
                System.Int32 __filler) : base(default(System.Int32))
        {
            this.Compress = compress;
            this.HighMediumLowKeyword = highMediumLowKeyword;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal OraLobCompress(
                [System.Diagnostics.CodeAnalysis.AllowNull()]OraKeyword compress, 
                [System.Diagnostics.CodeAnalysis.AllowNull()]OraCriticalHighLowMediumNoneKeyword highMediumLowKeyword, 
                ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(compress, highMediumLowKeyword)? compress : default(OraKeyword), 
                        highMediumLowKeyword)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraLobCompress(
                ref Zenletia.Common.AST.LocationInfo locationInfo, 
                [System.Diagnostics.CodeAnalysis.AllowNull()]OraKeyword compress, 
                [System.Diagnostics.CodeAnalysis.AllowNull()]OraCriticalHighLowMediumNoneKeyword highMediumLowKeyword) : base(ref locationInfo, default(System.Boolean))
        {
            this.Compress = compress;
            this.HighMediumLowKeyword = highMediumLowKeyword;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraLobCompress(ref Zenletia.Common.AST.LocationInfo locationInfo, System.Boolean isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal OraLobCompress(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: passes isError true and leaves both children null; NodeFactory
        /// calls it when it has only a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal OraLobCompress(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraLobCompress(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override System.Int32 AstType
        {
            get
            {

                return OraConstants.LobCompress;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override System.Int32 GetSlot(System.Int32 index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Compress);
            }

            if (index == 1)
            {
                return slot.Fill(HighMediumLowKeyword);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override System.Int32 SlotCount
        {
            get
            {

                return 2;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<OraLobCompress, OraLobCompress.Builder> Factory
        {
            get
            {

                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only the level keyword can be changed, and Compress is always taken from this node. A
        /// null argument means keep the current level, so Copy() rebuilds the node with both of its
        /// current children. The copy is then registered through TrackCopy with the optional token
        /// source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public OraLobCompress Copy(
                [System.Diagnostics.CodeAnalysis.AllowNull()]OraCriticalHighLowMediumNoneKeyword highMediumLowKeyword = default(OraCriticalHighLowMediumNoneKeyword), 
                [System.Diagnostics.CodeAnalysis.AllowNull()]Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
        {
            OraLobCompress copy;
            copy = OraEmit.Instance.CreateLobCompress(Compress, highMediumLowKeyword == default(OraCriticalHighLowMediumNoneKeyword)? HighMediumLowKeyword : highMediumLowKeyword);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs each child through the replacer context and emits a new node from the results,
        /// Compress first, then the level keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {

            return OraEmit.Instance.CreateLobCompress(ctx.Apply(Compress), ctx.Apply(HighMediumLowKeyword));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        class NodeFactory : Zenletia.Common.AST.Factory<OraLobCompress, OraLobCompress.Builder>
        {
            protected override OraLobCompress CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {

                return new OraLobCompress(ref location);
            }

            protected override OraLobCompress CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {

                return new OraLobCompress(text);
            }

            public override OraLobCompress.Builder CreateBuilder(OraLobCompress node)
            {

                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for composition as an ISerializerDelegate. Its Key is this class's constant
        /// uniqueKey, which differs from the keys of the sibling node classes shown here.
        /// </summary>
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraLobCompress>
        {
            public override System.Int64 Key
            {
                get
                {

                    return uniqueKey;
                }
            }

            /// <summary>
            /// Children are written Compress first, then the level keyword; CreateObject reads them
            /// back in that same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraLobCompress node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Compress);
                ctx.Write(node.HighMediumLowKeyword);
            }

            protected override OraLobCompress CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {

                // Uses the non-validating constructor, so children read back as null are stored as
                // they are instead of throwing.
                return new OraLobCompress(((OraKeyword)(ctx.Read())), ((OraCriticalHighLowMediumNoneKeyword)(ctx.Read())), default(System.Int32));
            }
        }

        static NodeFactory? factory;
        const System.Int64 uniqueKey = 639276723778592279;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraLobCompress>
        {
            /// <summary>
            /// The builder holds only the level keyword and no Compress member; with an origin,
            /// Copy takes Compress from the origin.
            /// </summary>
            OraCriticalHighLowMediumNoneKeyword highMediumLowKeyword;

            public Builder(OraLobCompress? origin = default(OraLobCompress))
                        : base(origin)
            {
                if (origin != default(OraLobCompress))
                {
                    highMediumLowKeyword = origin.HighMediumLowKeyword;
                }
            }

            public override System.Int32 TypeId
            {
                get
                {

                    return OraConstants.LobCompress;
                }
            }

            public OraCriticalHighLowMediumNoneKeyword HighMediumLowKeyword
            {
                get
                {

                    return highMediumLowKeyword;
                }

                set
                {
                    // Null is refused only when there is no origin. With an origin, a null is
                    // accepted and BuildImpl hands it to Copy, which keeps the origin's level. For
                    // example, setting null on a builder made from a node with a level yields a
                    // copy with that same level. SetModified runs on every accepted set, even when
                    // the value is unchanged.
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "HighMediumLowKeyword value can't be null.");
                    }
                    highMediumLowKeyword = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the node is rebuilt through Copy using the builder's copy tracker
            /// token. Otherwise a fresh node is emitted from the level keyword and the builder's
            /// Comments, and an ArgumentNullException from that call is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override OraLobCompress BuildImpl()
            {
                if (this.Origin != null)
                {

                    return this.Origin.Copy(highMediumLowKeyword, CopyTrackerToken);
                }
                try
                {

                    return OraEmit.Instance.LobCompress(highMediumLowKeyword, Comments);
                }
                catch (System.ArgumentNullException ex)
                {

                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
