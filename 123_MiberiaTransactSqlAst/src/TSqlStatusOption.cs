/*
 * Represents a node that implements ISqlAlterLoginBody and holds one SqlEnableDisableKeyword as
 * its only child. The validating constructors reject a null keyword. The protected constructors,
 * used by deserialization and error recovery, skip that check. The child is exposed through a
 * single slot and is written and read by an exported serializer. New nodes come from Copy, Replace
 * or the Builder, all of which end in a call on TSqlEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// StatusOption.
    /// </summary>
    public class TSqlStatusOption
    : TSqlCompound, Miberia.AnsiSql.AST.ISqlAlterLoginBody
    {
        /// <summary>
        /// The single child, set once by a constructor and read by GetSlot, the serializer, Copy,
        /// Replace and the Builder.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlEnableDisableKeyword Keyword;

        public const string NodeName = "StatusOption";

        /// <summary>
        /// Creates a new TSqlStatusOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlStatusOption(Miberia.AnsiSql.AST.SqlEnableDisableKeyword keyword)
        : this(MemberValidation(keyword) ? keyword : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming "Keyword" when the keyword is null and otherwise
        /// returns true. This lets the validating constructors call it inside their constructor
        /// initializer, where the conditional always passes the keyword on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( 
        Miberia.AnsiSql.AST.SqlEnableDisableKeyword keyword)
        {
            string __validationName;
            if (keyword == null) __validationName = "Keyword";
            else __validationName = null;
            if (__validationName != null)
            {
                throw new ArgumentNullException(__validationName, "TSqlStatusOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Creates a new TSqlStatusOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlStatusOption(Miberia.AnsiSql.AST.SqlEnableDisableKeyword keyword, int __filler)
        : base(0)
        {
            // Reached from the validating constructor and directly from the serializer's
            // CreateObject. The unused int only separates this overload from the internal one with
            // the same first parameter, and no null check runs here.
            Keyword = keyword;
        }

        /// <summary>
        /// Creates a new TSqlStatusOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlStatusOption(
        Miberia.AnsiSql.AST.SqlEnableDisableKeyword keyword, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        {
        }

        /// <summary>
        /// Stores the keyword and passes the location to the base with isError false; the internal
        /// location constructor calls it only after validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlStatusOption(ref LocationInfo locationInfo,
        Miberia.AnsiSql.AST.SqlEnableDisableKeyword keyword)
        : base(ref locationInfo, false)
        {
            Keyword = keyword;
        }

        /// <summary>
        /// The following constructors never set Keyword, so it stays null. The location-only one
        /// passes isError true, while the text and PlainAtom ones hand their input to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlStatusOption(ref LocationInfo locationInfo, bool isError) 
        : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlStatusOption(Sequence<PlainAtom> text)
        : base(text) {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlStatusOption(ref LocationInfo locationInfo) 
        : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlStatusOption(PlainAtom node):
        base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Matches the Builder's TypeId, so a node and its builder report the same type id.
                return TSqlConstants.StatusOption;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword; any other index throws, in line with the count of 1 from
            // SlotCount.
            if (index == 0)
            {
                return slot.Fill(Keyword);
         }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Instance of NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory
        : Factory<TSqlStatusOption, Builder>
        {

            protected override TSqlStatusOption CreateErrorNode(
            ref LocationInfo location)
            {
                return new TSqlStatusOption(ref location);
            }

            protected override TSqlStatusOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlStatusOption(text);
            }

            public override Builder CreateBuilder(TSqlStatusOption node)
            {
                // Builders made through the factory start from the given node, so their keyword is
                // seeded from it.
                return new Builder(node);
            }
        }

        /// <summary>
        /// Instance of NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlStatusOption, Builder>  Factory
        {
            get
            {
                // Created on first access and kept in the static field for later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723842013998L;

        /// <summary>
        /// Serializer class for TSqlStatusOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlStatusOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TSqlStatusOption node, SerializerContext ctx)
            {
                // Exactly one child is written, and CreateObject reads it back with a single
                // ctx.Read at the same position.
                ctx.Write(node.Keyword);
            }

            protected override TSqlStatusOption CreateObject(SerializerContext ctx)
            {
                // Goes through the unvalidated constructor, so a null read from the stream is
                // stored as is; a non-null object of another type makes the cast throw
                // InvalidCastException.
                return new TSqlStatusOption((Miberia.AnsiSql.AST.SqlEnableDisableKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public TSqlStatusOption Copy(
        Miberia.AnsiSql.AST.SqlEnableDisableKeyword keyword = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current keyword, so Copy() with no arguments reproduces
            // this node's keyword. The new node is then passed to TrackCopy with the optional
            // token source.
            TSqlStatusOption node = TSqlEmit.Instance.CreateStatusOption(keyword ?? Keyword);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword passes through the replacer context and a fresh node is built from the
            // result.
            return TSqlEmit.Instance.CreateStatusOption(ctx.Apply(Keyword)
            );
        }

        /// <summary>
        /// The Builder class for StatusOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlStatusOption>
        {
            /// <summary>
            /// Pending keyword; null until it is assigned or seeded from an origin.
            /// </summary>
            private Miberia.AnsiSql.AST.SqlEnableDisableKeyword keyword;

            public Builder(TSqlStatusOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.StatusOption;
                }
            }

            /// <summary>
            /// Atom getter for Keyword.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlEnableDisableKeyword Keyword
            {
                get
                {
                    return keyword;
                }

                set
                {
                    // Null is refused only when there is no origin. With an origin, BuildImpl
                    // hands the null to Origin.Copy, which falls back to the origin's Keyword, so
                    // the built node keeps the old value.
                    if(Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    keyword = value;
                    SetModified();
                }
            }

            protected override TSqlStatusOption BuildImpl()
            {
                // Edits of an existing node go through Copy, which registers the copy with
                // CopyTrackerToken.
                if (Origin != null) {
                    return Origin.Copy(
                    keyword,
                    CopyTrackerToken);
                }
                try {
                    return TSqlEmit.Instance.StatusOption
                        (keyword
                        );
                }catch(ArgumentNullException ane) {
                    // An ArgumentNullException raised by the emit call is rethrown as the
                    // exception returned by GetMissingMemberException.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
