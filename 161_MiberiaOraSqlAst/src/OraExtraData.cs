/*
 * Represents the keyword pair <extra_keyword> <data_keyword> as an immutable tree node derived
 * from OraOnMismatchValue, holding an OraKeyword and a SqlKeyword. Public construction first runs
 * MemberValidation, which throws ArgumentNullException naming the first null member, and then
 * delegates to a protected constructor that assigns the fields. GetSlot and SlotCount expose the
 * two children in grammar order for generic traversal, and Copy and Replace rebuild the node
 * through OraEmit.Instance. The nested Serializer writes and reads the children in that same order
 * under a fixed key, and the Builder either copies an origin node or emits a new one.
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
    //<OraExtraData> ::==
    //    <extra_keyword> <data_keyword>

    public class OraExtraData : OraOnMismatchValue {

        /// <summary>
        /// First child: slot 0 and the first item serialized. It is never null on nodes made
        /// through the validating constructors.
        /// </summary>
        public readonly OraKeyword Extra;
        /// <summary>
        /// Second child, slot 1. MemberValidation also checks it for null.
        /// </summary>
        public readonly SqlKeyword Data;

        public const string NodeName = "ExtraData";
        /// <summary>
        /// Returned by Serializer.Key so stored data can be matched to this class. Data written
        /// under a different key would not map here.
        /// </summary>
        const long uniqueKey = 639276723779760095L;
#pragma warning disable format
        /* Section start TestClass/Constructors */
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        internal OraExtraData(OraKeyword extra, SqlKeyword data) :
            this(MemberValidation(extra, data) ? extra : null!, data, 0)
            { }

        /// <summary>
        /// Returns true or throws, so it can run inside the this(...) argument list, the only place
        /// code can run before the chained constructor; the null! branch is therefore never taken.
        /// The ?? chain yields the first null member's name: with extra set and data null it gives
        /// "Data".
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        static bool MemberValidation(OraKeyword? extra, SqlKeyword? data) {
            string? missingName = null
                ?? (extra is null ? nameof(Extra) : null)
                ?? (data is null ? nameof(Data) : null);

            if (missingName is not null) {
                throw new ArgumentNullException(missingName, "OraExtraData must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only keeps this unchecked overload apart from the internal (extra, data)
        /// one. Serializer.CreateObject calls it directly, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected OraExtraData(OraKeyword extra, SqlKeyword data, int __filler) : base(0) {
            (Extra, Data) = (extra, data);
        }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        internal OraExtraData(OraKeyword extra, SqlKeyword data, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(extra, data) ? extra : null!, data)
            { }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected OraExtraData(ref LocationInfo locationInfo, OraKeyword extra, SqlKeyword data) : base(ref locationInfo, false) {
            (Extra, Data) = (extra, data);
        }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected OraExtraData(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected internal OraExtraData(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node at a location with no members assigned. NodeFactory.CreateErrorNode uses it
        /// and the text overload.
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected internal OraExtraData(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected OraExtraData(PlainAtom node) : base(node) { }
        /* Section stop TestClass/Constructors */

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected override int AstType => OraConstants.ExtraData;

        /// <summary>
        /// Slot order must agree with SlotCount and the grammar: 0 is Extra, 1 is Data, and any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected override int GetSlot(int index, ref Slot slot) {
            return index switch {
                0 => slot.Fill(Extra),
                1 => slot.Fill(Data),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected override int SlotCount => 2;

        /* Section start TestClass/Sealed */
        static Factory<OraExtraData, Builder>? factory;
        /// <summary>
        /// Created on first read and reused from the static field afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        public static Factory<OraExtraData, Builder> Factory => (factory ??= new OraExtraData.NodeFactory());

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        public OraExtraData Copy(ICopyTrackerTokenSource? trackerTokenSource = null) {

            // Passes the current children to OraEmit rather than asking them for copies. TrackCopy
            // then links original and copy through the optional token source.
            var copyOfNode = OraEmit.Instance.CreateExtraData(
                Extra,
                Data
            );
            this.TrackCopy(copyOfNode, trackerTokenSource);
            return copyOfNode;
        }

        /// <summary>
        /// Rebuilds the node from each child after ctx.Apply has had the chance to substitute it.
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateExtraData(
            ctx.Apply(Extra),
            ctx.Apply(Data)
        );

#pragma warning restore format
        /* Section stop TestClass/Sealed */

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        class NodeFactory : Factory<OraExtraData, Builder> {
            protected override OraExtraData CreateErrorNode(ref LocationInfo location) => new OraExtraData(ref location);
            protected override OraExtraData CreateErrorNode(Sequence<PlainAtom> text) => new OraExtraData(text);
            public override Builder CreateBuilder(OraExtraData node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraExtraData> {
            public override long Key => uniqueKey;

            /// <summary>
            /// This write order must equal the read order in CreateObject, where C# evaluates the
            /// two ctx.Read() arguments left to right: Extra first, then Data.
            /// </summary>
            protected override void WriteChildren(OraExtraData node, SerializerContext ctx) {
                ctx.Write(node.Extra);
                ctx.Write(node.Data);
            }

            protected override OraExtraData CreateObject(SerializerContext ctx) =>
                new OraExtraData((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        public class Builder : CompoundBuilder<OraExtraData> {
            public Builder(OraExtraData? origin = null) : base(origin) { }

            public override int TypeId => OraConstants.ExtraData;

            protected override OraExtraData BuildImpl() {
                // A builder made from an existing node returns a tracked copy of it. Otherwise a
                // new node is emitted, and an ArgumentNullException is turned into the builder's
                // missing-member exception.
                if (Origin is not null) {
                    return Origin.Copy(CopyTrackerToken);
                }
                try {
                    return OraEmit.Instance.ExtraData(Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
