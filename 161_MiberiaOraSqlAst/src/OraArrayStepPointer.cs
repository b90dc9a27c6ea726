/*
 * Represents the pointer form of an array step element as an immutable AST node with a single
 * punctuator child. The validating constructors reject a null punctuator through MemberValidation.
 * The serializer writes and reads only that punctuator and rebuilds through the unchecked
 * overload. The tree manager exposes the punctuator as the node's one slot. The nested Builder
 * keeps no member of its own: copying reuses the origin's punctuator, and building from scratch
 * passes only Comments to the emit call.
 */
#region Using Directives

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

#endregion


namespace Miberia.Ora.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class OraArrayStepPointer : OraArrayStepElement
    {
        #region MEMBERS

        /// <summary>
        /// The punctuator this node carries; it stays null only in nodes made by the error or text
        /// constructors.
        /// </summary>
        public readonly SqlPunctuator Pointer;
        public const string NodeName = "ArrayStepPointer";
        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// MemberValidation runs during argument evaluation, so a null pointer throws before the
        /// unchecked overload assigns anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraArrayStepPointer(SqlPunctuator pointer) : this(MemberValidation(pointer) ? pointer : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator pointer)
        {
            // Example: a null pointer gives nullMember "Pointer" and an ArgumentNullException with
            // that parameter name; any non-null pointer returns true.
            string nullMember = pointer == null ? "Pointer" : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "OraArrayStepPointer must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without a null check; both the validating overload above and
        /// Serializer.CreateObject reach it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraArrayStepPointer(SqlPunctuator pointer, int __filler) : base(0)
        {
            Pointer = pointer;
        }

        /// <summary>
        /// Validates, then forwards to the location-taking constructor below, which passes isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraArrayStepPointer(SqlPunctuator pointer, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(pointer) ? pointer : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraArrayStepPointer(ref LocationInfo locationInfo, SqlPunctuator pointer)
          : base(ref locationInfo, false)
        {
            Pointer = pointer;
        }

        [ExcludeFromCodeCoverage]
        protected OraArrayStepPointer(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraArrayStepPointer(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Location-only error node, always flagged with isError true, with Pointer left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraArrayStepPointer(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraArrayStepPointer(PlainAtom node) : base(node)
        {
        }
        #endregion

        #region PROPERTIES

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ArrayStepPointer; } }
        #endregion

        #region TreeManager methods

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid index, matching SlotCount of 1.
            switch (index)
            {
                case 0: return slot.Fill(Pointer);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion

        #region FACTORY

        /// <summary>
        /// Created by the Factory property on first access and cached here.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraArrayStepPointer, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraArrayStepPointer, Builder>
        {
            protected override OraArrayStepPointer CreateErrorNode(ref LocationInfo location)
            {
                return new OraArrayStepPointer(ref location);
            }

            protected override OraArrayStepPointer CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraArrayStepPointer(text);
            }

            public override Builder CreateBuilder(OraArrayStepPointer node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region API

        [ExcludeFromCodeCoverage]
        public OraArrayStepPointer Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copy takes no replacement child, so the copy always has this node's Pointer; only
            // the tracking of the copy varies.
            OraArrayStepPointer copy = OraEmit.Instance.CreateArrayStepPointer(this.Pointer);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the punctuator through the replacer context and emits a new node from the
            // result.
            return OraEmit.Instance.CreateArrayStepPointer(ctx.Apply(Pointer));
        }

        #region SERIALIZATION

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraArrayStepPointer>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraArrayStepPointer node, SerializerContext ctx)
            {
                // Writes only the punctuator; CreateObject reads it back with a single ctx.Read.
                ctx.Write(node.Pointer);
            }

            protected override OraArrayStepPointer CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked constructor, so no MemberValidation runs on deserialized
                // data.
                return new OraArrayStepPointer((SqlPunctuator)ctx.Read(), 0);
            }
        }
        #endregion
        /// <summary>
        /// Value that Serializer.Key reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723780758217;

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraArrayStepPointer>
        {
            /// <summary>
            /// Passing origin to the base is all the builder records; it has no settable member.
            /// </summary>
            public Builder(OraArrayStepPointer origin = null) : base(origin)
            {
            }

            public override int TypeId { get { return OraConstants.ArrayStepPointer; } }

            protected override OraArrayStepPointer BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, BuildImpl returns a copy that keeps the origin's Pointer.
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the builder supplies only Comments; no pointer punctuator
                    // is passed here.
                    return OraEmit.Instance.ArrayStepPointer(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Converts an ArgumentNullException from the emit call into the exception
                    // GetMissingMemberException returns.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
