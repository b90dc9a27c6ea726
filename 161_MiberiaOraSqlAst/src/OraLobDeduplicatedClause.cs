/*
 * Represents the LOB deduplication clause of the Oracle SQL syntax tree. It holds one keyword
 * child in a readonly field, which generic tree code sees as slot 0. Internal constructors throw
 * ArgumentNullException for a null keyword, while protected ones store it unchecked for the
 * serializer and for error nodes. Copy, Replace and the nested Builder produce new clauses through
 * OraEmit. The Builder copies its origin when it has one and otherwise emits a fresh clause. The
 * nested Serializer writes the keyword and reads it back into the unchecked constructor.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraLobDeduplicatedClause : OraLobParametersItem
    {
        public readonly OraDeduplicateOrKeepDuplicatesKeyword DeduplicatedOrKeepDuplicates;
        public const string NodeName = "LobDeduplicatedClause";

        /// <summary>
        /// Validates first, then forwards with a zero filler to the storing overload. Since
        /// MemberValidation only ever returns true, the keyword passes through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal OraLobDeduplicatedClause(
                    [System.Diagnostics.CodeAnalysis.AllowNull()]OraDeduplicateOrKeepDuplicatesKeyword deduplicatedOrKeepDuplicates) : 
                    this(MemberValidation(deduplicatedOrKeepDuplicates)? deduplicatedOrKeepDuplicates : default(OraDeduplicateOrKeepDuplicatesKeyword), 
                        default(System.Int32))
        {
        }

        /// <summary>
        /// Names DeduplicatedOrKeepDuplicates in the exception when the keyword is null. The bool
        /// result lets the check sit in a constructor-initializer ternary, where statements cannot
        /// appear.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        static bool MemberValidation(OraDeduplicateOrKeepDuplicatesKeyword deduplicatedOrKeepDuplicates)
        {
            System.String paramName;
            paramName = deduplicatedOrKeepDuplicates == default(OraDeduplicateOrKeepDuplicatesKeyword)? "DeduplicatedOrKeepDuplicates" : default(System.String);
            if (paramName != default(System.String))
            {
                throw new System.ArgumentNullException(paramName, "OraLobDeduplicatedClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// __filler only separates this overload's signature from the validating constructor; the
        /// keyword is stored as given, null included.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraLobDeduplicatedClause(
                [System.Diagnostics.CodeAnalysis.AllowNull()]OraDeduplicateOrKeepDuplicatesKeyword deduplicatedOrKeepDuplicates, 
                System.Int32 __filler) : base(default(System.Int32))
        {
            this.DeduplicatedOrKeepDuplicates = deduplicatedOrKeepDuplicates;
        }

        /// <summary>
        /// Performs the same null check, and the node also keeps the source location passed by ref.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal OraLobDeduplicatedClause(
                        [System.Diagnostics.CodeAnalysis.AllowNull()]OraDeduplicateOrKeepDuplicatesKeyword deduplicatedOrKeepDuplicates, 
                        ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(deduplicatedOrKeepDuplicates)? deduplicatedOrKeepDuplicates : default(OraDeduplicateOrKeepDuplicatesKeyword))
        {
        }

        /// <summary>
        /// Stores the keyword without checking it and passes isError false to the base, giving a
        /// located node that is not an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraLobDeduplicatedClause(
                ref Zenletia.Common.AST.LocationInfo locationInfo, 
                [System.Diagnostics.CodeAnalysis.AllowNull()]OraDeduplicateOrKeepDuplicatesKeyword deduplicatedOrKeepDuplicates) : base(ref locationInfo, default(System.Boolean))
        {
            this.DeduplicatedOrKeepDuplicates = deduplicatedOrKeepDuplicates;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraLobDeduplicatedClause(ref Zenletia.Common.AST.LocationInfo locationInfo, System.Boolean isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal OraLobDeduplicatedClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: passes isError true and leaves the keyword null; NodeFactory
        /// calls it for a location-only error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal OraLobDeduplicatedClause(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraLobDeduplicatedClause(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override System.Int32 AstType
        {
            get
            {

                return OraConstants.LobDeduplicatedClause;
            }
        }

        /// <summary>
        /// Index 0 is the keyword; every other index throws ArgumentException, in line with
        /// SlotCount 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override System.Int32 GetSlot(System.Int32 index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(DeduplicatedOrKeepDuplicates);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override System.Int32 SlotCount
        {
            get
            {

                return 1;
            }
        }

        /// <summary>
        /// Created on first access, then reused from the static factory field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<OraLobDeduplicatedClause, OraLobDeduplicatedClause.Builder> Factory
        {
            get
            {

                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null keyword argument means keep the current one, so Copy() rebuilds the clause with
        /// its present keyword. The new node is then registered through TrackCopy with the optional
        /// token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public OraLobDeduplicatedClause Copy(
                [System.Diagnostics.CodeAnalysis.AllowNull()]OraDeduplicateOrKeepDuplicatesKeyword deduplicatedOrKeepDuplicates = default(OraDeduplicateOrKeepDuplicatesKeyword), 
                [System.Diagnostics.CodeAnalysis.AllowNull()]Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
        {
            OraLobDeduplicatedClause copy;
            copy = OraEmit.Instance.CreateLobDeduplicatedClause(deduplicatedOrKeepDuplicates == default(OraDeduplicateOrKeepDuplicatesKeyword)? DeduplicatedOrKeepDuplicates : deduplicatedOrKeepDuplicates);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {

            // Applies the replacer context to the keyword and emits a new clause from the result.
            return OraEmit.Instance.CreateLobDeduplicatedClause(ctx.Apply(DeduplicatedOrKeepDuplicates));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        class NodeFactory : Zenletia.Common.AST.Factory<OraLobDeduplicatedClause, OraLobDeduplicatedClause.Builder>
        {
            protected override OraLobDeduplicatedClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {

                return new OraLobDeduplicatedClause(ref location);
            }

            protected override OraLobDeduplicatedClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {

                return new OraLobDeduplicatedClause(text);
            }

            public override OraLobDeduplicatedClause.Builder CreateBuilder(OraLobDeduplicatedClause node)
            {

                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for composition as an ISerializerDelegate. Its Key is this class's uniqueKey,
        /// which differs from the keys of the two sibling classes shown here.
        /// </summary>
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraLobDeduplicatedClause>
        {
            public override System.Int64 Key
            {
                get
                {

                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraLobDeduplicatedClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The single child is written as it is, and CreateObject reads it back with a cast
                // to OraDeduplicateOrKeepDuplicatesKeyword; the two sides must stay in step.
                ctx.Write(node.DeduplicatedOrKeepDuplicates);
            }

            protected override OraLobDeduplicatedClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {

                // The unchecked constructor accepts a null keyword read from the stream without
                // throwing.
                return new OraLobDeduplicatedClause(((OraDeduplicateOrKeepDuplicatesKeyword)(ctx.Read())), default(System.Int32));
            }
        }

        static NodeFactory? factory;
        const System.Int64 uniqueKey = 639276723778594448;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraLobDeduplicatedClause>
        {
            /// <summary>
            /// Holds the origin's keyword when there is an origin; otherwise it stays null until
            /// set.
            /// </summary>
            OraDeduplicateOrKeepDuplicatesKeyword deduplicatedOrKeepDuplicates;

            public Builder(OraLobDeduplicatedClause? origin = default(OraLobDeduplicatedClause))
                        : base(origin)
            {
                if (origin != default(OraLobDeduplicatedClause))
                {
                    deduplicatedOrKeepDuplicates = origin.DeduplicatedOrKeepDuplicates;
                }
            }

            public override System.Int32 TypeId
            {
                get
                {

                    return OraConstants.LobDeduplicatedClause;
                }
            }

            public OraDeduplicateOrKeepDuplicatesKeyword DeduplicatedOrKeepDuplicates
            {
                get
                {

                    return deduplicatedOrKeepDuplicates;
                }

                set
                {
                    // Null is refused only when there is no origin. With an origin, a null passes
                    // on to Copy, which keeps the origin's keyword, so setting null there leaves
                    // the keyword unchanged. SetModified runs on each accepted set.
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "DeduplicatedOrKeepDuplicates value can't be null.");
                    }
                    deduplicatedOrKeepDuplicates = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the clause is copied along with the builder's copy tracker token.
            /// Without one, the emitter builds it from the keyword alone, with no Comments, and its
            /// ArgumentNullException is rethrown as the missing-member exception.
            /// </summary>
            protected override OraLobDeduplicatedClause BuildImpl()
            {
                if (this.Origin != null)
                {

                    return this.Origin.Copy(deduplicatedOrKeepDuplicates, CopyTrackerToken);
                }
                try
                {

                    return OraEmit.Instance.LobDeduplicatedClause(deduplicatedOrKeepDuplicates);
                }
                catch (System.ArgumentNullException ex)
                {

                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
