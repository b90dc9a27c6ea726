/*
 * Models a grant made of a required CREATE keyword, an optional ANY keyword and the required
 * keywords MEASURE and FOLDER, as an immutable syntax-tree node. The validating constructors check
 * the three required keywords for null before chaining to constructors that only store them. The
 * serializer and the error paths use other constructors that skip this check. GetSlot, the
 * serializer and Replace all visit the children in the order Create, Any, Measure, Folder. Edits
 * go through the nested Builder, which can change only ANY and produces a new node through Copy or
 * OraEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using AST = Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{

    /// <summary>
    /// Every member field is readonly and set only by constructors, so an edit always produces a
    /// new node and leaves this one unchanged.
    /// </summary>
    public class OraCreateMeasureFolderGrant : OraCompound, ISqlGrant, ISqlCompound
    {
        public readonly SqlKeyword Create;
        /// <summary>
        /// An absent ANY is an empty Option rather than null, which is why MemberValidation does
        /// not check it.
        /// </summary>
        public readonly AST.Option<SqlKeyword> Any;
        public readonly OraKeyword Measure;
        public readonly OraKeyword Folder;
        public const string NodeName = "CreateMeasureFolderGrant";
        /// <summary>
        /// Filled in by Factory on first access and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key, which tells this node type's serializer apart from the
        /// others.
        /// </summary>
        private const long uniqueKey = 639276723779256789L;

        /// <summary>
        /// The check runs inside the constructor initializer because a chained call runs before any
        /// constructor body. MemberValidation either throws or returns true, so create is always
        /// passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateMeasureFolderGrant(SqlKeyword create, AST.Option<SqlKeyword> any, OraKeyword measure, OraKeyword folder)
            : this(MemberValidation(create, measure, folder) ? create : null, any, measure, folder, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, OraKeyword measure, OraKeyword folder)
        {
            // Checks in member order and names only the first null one; for example, with create
            // set and both measure and folder null, the exception names "Measure".
            string missing = create is null ? "Create" : measure is null ? "Measure" : folder is null ? "Folder" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OraCreateMeasureFolderGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the members without validation and is what the serializer calls; the trailing int
        /// only tells this overload apart from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateMeasureFolderGrant(SqlKeyword create, AST.Option<SqlKeyword> any, OraKeyword measure, OraKeyword folder, int __filler)
            : base(0)
        {
            Create = create;
            Any = any;
            Measure = measure;
            Folder = folder;
        }

        /// <summary>
        /// Same null check as the first constructor, but it also records the source location and
        /// passes false as the error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateMeasureFolderGrant(SqlKeyword create, AST.Option<SqlKeyword> any, OraKeyword measure, OraKeyword folder, ref AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, measure, folder) ? create : null, any, measure, folder)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateMeasureFolderGrant(ref AST.LocationInfo locationInfo, SqlKeyword create, AST.Option<SqlKeyword> any, OraKeyword measure, OraKeyword folder)
            : base(ref locationInfo, false)
        {
            Create = create;
            Any = any;
            Measure = measure;
            Folder = folder;
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateMeasureFolderGrant(ref AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; its member fields stay null, so code that handles it
        /// must not assume Create, Measure or Folder are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateMeasureFolderGrant(AST.Sequence<AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node built from a location only, with the error flag passed as true; NodeFactory
        /// uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateMeasureFolderGrant(ref AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateMeasureFolderGrant(AST.PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.CreateMeasureFolderGrant; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref AST.Slot slot)
        {
            // Index 0 to 3 maps to the members in declaration order, and this range must stay
            // equal to SlotCount; any other index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Create);
                case 1:
                    // The Option fills the slot itself, so an absent ANY is handled there rather
                    // than by slot.Fill.
                    return Any.Fill(ref slot);
                case 2:
                    return slot.Fill(Measure);
                case 3:
                    return slot.Fill(Folder);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        [ExcludeFromCodeCoverage]
        public static AST.Factory<OraCreateMeasureFolderGrant, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Returns a node that differs at most in ANY. A null argument keeps the current Any, true
        /// sets the shared Keyword.Any, and false clears it. For example, Copy(false) on a node
        /// with ANY gives the same Create, Measure and Folder keywords without ANY. A true argument
        /// also replaces an ANY keyword that is already present. The copy is registered with
        /// TrackCopy under the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateMeasureFolderGrant Copy(bool? any = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            AST.Option<SqlKeyword> anyKeyword = Any;
            if (any.HasValue)
            {
                anyKeyword = any.Value
                    ? (AST.Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Any
                    : (AST.Option<SqlKeyword>)AST.Option.Empty;
            }
            OraCreateMeasureFolderGrant copy = OraEmit.Instance.CreateCreateMeasureFolderGrant(Create, anyKeyword, Measure, Folder);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override AST.Compound Replace(ReplacerContext ctx)
        {
            // Runs each child through the replacer context in slot order and builds a fresh node
            // from the results.
            return OraEmit.Instance.CreateCreateMeasureFolderGrant(
                ctx.Apply<SqlKeyword>(Create),
                ctx.Apply<SqlKeyword>(Any),
                ctx.Apply<OraKeyword>(Measure),
                ctx.Apply<OraKeyword>(Folder));
        }

        /// <summary>
        /// Supplies the error nodes and builders that the public Factory property hands out.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : AST.Factory<OraCreateMeasureFolderGrant, Builder>
        {
            protected override OraCreateMeasureFolderGrant CreateErrorNode(ref AST.LocationInfo location)
            {
                return new OraCreateMeasureFolderGrant(ref location);
            }

            protected override OraCreateMeasureFolderGrant CreateErrorNode(AST.Sequence<AST.PlainAtom> text)
            {
                return new OraCreateMeasureFolderGrant(text);
            }

            public override Builder CreateBuilder(OraCreateMeasureFolderGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The MEF Export attribute makes this class available to a composition container as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : AST.Compound.CompoundSerializer<OraCreateMeasureFolderGrant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the children in slot order, and CreateObject reads them back in the same
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraCreateMeasureFolderGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Create);
                node.Any.Serialize(ctx);
                ctx.Write<OraKeyword>(node.Measure);
                ctx.Write<OraKeyword>(node.Folder);
            }

            protected override OraCreateMeasureFolderGrant CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor (trailing 0), so reading a stream never raises
                // the null-member exception.
                return new OraCreateMeasureFolderGrant(
                    (SqlKeyword)ctx.Read(),
                    AST.Option<SqlKeyword>.Read(ctx),
                    (OraKeyword)ctx.Read(),
                    (OraKeyword)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. Only ANY can be edited; the other keywords come from
        /// the origin or from OraEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : AST.CompoundBuilder<OraCreateMeasureFolderGrant>
        {
            /// <summary>
            /// Null leaves ANY as it is in the origin, true adds it and false removes it.
            /// </summary>
            private bool? any;

            public Builder(OraCreateMeasureFolderGrant origin = null)
                : base(origin)
            {
                // For a fresh builder, or an origin without ANY, the field stays null rather than
                // false, and Copy then keeps the origin's Any as it is.
                if (origin is not null && origin.Any.HasValue)
                {
                    any = true;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.CreateMeasureFolderGrant; }
            }

            public bool? Any
            {
                get { return any; }
                set
                {
                    any = value;
                    // Marks the builder as modified on every assignment, even when the value does
                    // not change.
                    SetModified();
                }
            }

            protected override OraCreateMeasureFolderGrant BuildImpl()
            {
                // With an origin, the build goes through Copy so the origin's keywords are reused.
                // For example, a builder made from a node with ANY starts with any = true; after
                // Any = false is set, the build returns a node without ANY.
                if (Origin is not null)
                {
                    return Origin.Copy(any, CopyTrackerToken);
                }
                // Without an origin, OraEmit builds the node from any and the collected comments.
                // An ArgumentNullException from that call is turned into the builder's
                // missing-member exception.
                try
                {
                    return OraEmit.Instance.CreateMeasureFolderGrant(any, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }

}
