/*
 * Models a JSON object entry that consists only of a qualified asterisk, holding one required
 * SqlQualifiedAsterisk child. Validating constructors reject a null child, GetSlot exposes it as
 * the single slot 0, and Replace and Copy rebuild the node through OraEmit.Instance. The nested
 * Serializer writes and reads the child under a fixed key. Copy also copies the child, passing its
 * choice argument and token source down to Id.Copy. The Builder keeps the child as a member that
 * can carry a finished node or a nested SqlQualifiedAsterisk builder, and always emits a new node
 * from it.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast;
    //<OraWildCardEntry> ::==
    //    <qualified_asterisk>

    public class OraWildCardEntry : OraCompound, IOraJsonObjectEntry {

        /// <summary>
        /// The only child: slot 0 and the single item serialized.
        /// </summary>
        public readonly SqlQualifiedAsterisk Id;

        public const string NodeName = "WildCardEntry";
        /// <summary>
        /// Serializer.Key returns this to tie stored data to this class.
        /// </summary>
        const long uniqueKey = 639276723779758456L;
#pragma warning disable format
        /* Section start TestClass/Constructors */
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        internal OraWildCardEntry(SqlQualifiedAsterisk id) :
            this(MemberValidation(id) ? id : null!, 0)
            { }

        /// <summary>
        /// Returns true or throws ArgumentNullException naming Id, so the check can run inside the
        /// chained constructor's arguments; the null! branch is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        static bool MemberValidation(SqlQualifiedAsterisk? id) {
            string? missingName = null
                ?? (id is null ? nameof(Id) : null);

            if (missingName is not null) {
                throw new ArgumentNullException(missingName, "OraWildCardEntry must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int only separates this unchecked overload from the internal one. The Serializer
        /// uses it and so skips MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected OraWildCardEntry(SqlQualifiedAsterisk id, int __filler) : base(0) {
            (Id) = (id);
        }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        internal OraWildCardEntry(SqlQualifiedAsterisk id, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(id) ? id : null!)
            { }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected OraWildCardEntry(ref LocationInfo locationInfo, SqlQualifiedAsterisk id) : base(ref locationInfo, false) {
            (Id) = (id);
        }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected OraWildCardEntry(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected internal OraWildCardEntry(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node at a location with no child. NodeFactory.CreateErrorNode uses it and the text
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected internal OraWildCardEntry(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected OraWildCardEntry(PlainAtom node) : base(node) { }
        /* Section stop TestClass/Constructors */

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected override int AstType => OraConstants.WildCardEntry;

        /// <summary>
        /// Only index 0 is valid, matching SlotCount 1, and any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected override int GetSlot(int index, ref Slot slot) {
            return index switch {
                0 => slot.Fill(Id),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected override int SlotCount => 1;

        /* Section start TestClass/Sealed */
        static Factory<OraWildCardEntry, Builder>? factory;
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        public static Factory<OraWildCardEntry, Builder> Factory => (factory ??= new OraWildCardEntry.NodeFactory());

        /// <summary>
        /// Id.Copy receives qualifiedAsterisk and the same token source, so the child is copied and
        /// tracked along with this node. The default Choice is forwarded unchanged for Id.Copy to
        /// interpret.
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        public OraWildCardEntry Copy(
            Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference> qualifiedAsterisk = default,
            ICopyTrackerTokenSource? trackerTokenSource = null) {

            var copyOfNode = OraEmit.Instance.CreateWildCardEntry(
                Id.Copy(qualifiedAsterisk, trackerTokenSource)
            );
            // Links the outer copy to this node after the nested copy has been tracked inside
            // Id.Copy.
            this.TrackCopy(copyOfNode, trackerTokenSource);
            return copyOfNode;
        }

        /// <summary>
        /// Substitutes the child through ctx.Apply and emits a fresh node around the result.
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateWildCardEntry(
            ctx.Apply(Id)
        );

#pragma warning restore format
        /* Section stop TestClass/Sealed */

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        class NodeFactory : Factory<OraWildCardEntry, Builder> {
            protected override OraWildCardEntry CreateErrorNode(ref LocationInfo location) => new OraWildCardEntry(ref location);
            protected override OraWildCardEntry CreateErrorNode(Sequence<PlainAtom> text) => new OraWildCardEntry(text);
            public override Builder CreateBuilder(OraWildCardEntry node) => new Builder(node);
        }

        /// <summary>
        /// The Export attribute lets MEF composition find this serializer as an
        /// ISerializerDelegate, and Key matches stored data to this class.
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraWildCardEntry> {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraWildCardEntry node, SerializerContext ctx) {
                ctx.Write(node.Id);
            }

            /// <summary>
            /// Reads the single child and builds through the filler constructor, bypassing
            /// MemberValidation.
            /// </summary>
            protected override OraWildCardEntry CreateObject(SerializerContext ctx) =>
                new OraWildCardEntry((SqlQualifiedAsterisk)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        public class Builder : CompoundBuilder<OraWildCardEntry> {
            BaseBuilder.Member<SqlQualifiedAsterisk> id;

            /// <summary>
            /// Seeds the member from the origin so edits start from its child.
            /// </summary>
            public Builder(OraWildCardEntry? origin = null) : base(origin) {
                if (origin is not null) {
                    id.Value = origin.Id;
                }
            }

            public override int TypeId => OraConstants.WildCardEntry;

            public SqlQualifiedAsterisk Id {
                get => id.Value;
                // Null is rejected at assignment rather than at build time.
                set => id.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Id value can't be null."), this);
            }

            /// <summary>
            /// Creates the child's builder through factory. The id field is passed by ref so
            /// GetBuilder can read and replace what the member holds.
            /// </summary>
            public TBuilder GetIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlQualifiedAsterisk
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlQualifiedAsterisk, TNode, TBuilder>(factory, ref id);

            /// <summary>
            /// Shortcut that supplies SqlQualifiedAsterisk.Factory, for callers who build the child
            /// in place.
            /// </summary>
            public SqlQualifiedAsterisk.Builder GetIdBuilder()
                => GetIdBuilder<SqlQualifiedAsterisk, SqlQualifiedAsterisk.Builder>(SqlQualifiedAsterisk.Factory);

            public void SetIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlQualifiedAsterisk
                => id.SetBuilder((IAstBuilder<SqlQualifiedAsterisk>)builder, this);

            /// <summary>
            /// The proxy reaches the id field by reference through the lambda, so the slot can be
            /// read or set from outside this builder.
            /// </summary>
            public MemberProxy<SqlQualifiedAsterisk> GetIdSlot()
                => BaseBuilder.CreateMemberProxy<Builder, SqlQualifiedAsterisk>(this, builder => ref builder.id);

            /// <summary>
            /// Builds from the member's resolved value whether or not an origin was given, so the
            /// result is a newly emitted node, not a tracked copy. An ArgumentNullException from
            /// emitting is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override OraWildCardEntry BuildImpl() {
                try {
                    return OraEmit.Instance.WildCardEntry(id.GetValue());
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
