/*
 * Represents a comma-separated list of array integers as an immutable AST node in the
 * array-step-element family, holding one IntegerList child. The list is fixed in a readonly field
 * at construction. Copy, Replace and the nested Builder each produce a new node through OraEmit
 * rather than changing an existing one. The validating constructors reject a null list through
 * MemberValidation, while deserialization uses the unchecked overload. The tree manager sees the
 * list as the node's single slot, and the serializer writes and reads only that list.
 */
#region Using Directives

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#endregion


namespace Miberia.Ora.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class OraArrayIntegerSequence : OraArrayStepElement
    {
        #region MEMBERS

        /// <summary>
        /// Comma-separated integers of the step; the error and text constructors never assign it,
        /// so it stays null in nodes they create.
        /// </summary>
        public readonly Sequence<OraArrayInteger, Miberia.AnsiSql.AST.SqlComma> IntegerList;
        public const string NodeName = "ArrayIntegerSequence";
        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// MemberValidation runs while the chained constructor's arguments are evaluated, so a null
        /// list throws before the base constructor runs. It either returns true or throws, so the
        /// ternary always passes the list on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraArrayIntegerSequence(Sequence<OraArrayInteger, Miberia.AnsiSql.AST.SqlComma> integerList) : this(MemberValidation(integerList) ? integerList : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<OraArrayInteger, Miberia.AnsiSql.AST.SqlComma> integerList)
        {
            // Example: a null integerList gives nullMember "IntegerList", which becomes the
            // ArgumentNullException parameter name; otherwise nullMember stays null and the method
            // returns true.
            string nullMember = integerList == null ? "IntegerList" : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "OraArrayIntegerSequence must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without any null check; both the validating overload above and
        /// Serializer.CreateObject reach it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraArrayIntegerSequence(Sequence<OraArrayInteger, Miberia.AnsiSql.AST.SqlComma> integerList, int __filler) : base(0)
        {
            IntegerList = integerList;
        }

        /// <summary>
        /// Validates the list the same way, then forwards to the location-taking constructor below,
        /// which passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraArrayIntegerSequence(Sequence<OraArrayInteger, Miberia.AnsiSql.AST.SqlComma> integerList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(integerList) ? integerList : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraArrayIntegerSequence(ref LocationInfo locationInfo, Sequence<OraArrayInteger, Miberia.AnsiSql.AST.SqlComma> integerList)
          : base(ref locationInfo, false)
        {
            IntegerList = integerList;
        }

        /// <summary>
        /// Leaves IntegerList unassigned and hands isError straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraArrayIntegerSequence(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory uses it for the text form of
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraArrayIntegerSequence(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: it always passes isError true and leaves IntegerList null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraArrayIntegerSequence(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraArrayIntegerSequence(PlainAtom node) : base(node)
        {
        }
        #endregion

        #region PROPERTIES

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ArrayIntegerSequence; } }
        #endregion

        #region TreeManager methods

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid index, matching SlotCount of 1. The sequence fills the
            // slot itself through Fill instead of slot.Fill taking a single node, and its return
            // value is passed back.
            switch (index)
            {
                case 0: return IntegerList.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion

        #region FACTORY

        /// <summary>
        /// Created by the Factory property on first access and cached here; NodeFactory supplies
        /// error nodes and builders for this type.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraArrayIntegerSequence, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraArrayIntegerSequence, Builder>
        {
            protected override OraArrayIntegerSequence CreateErrorNode(ref LocationInfo location)
            {
                return new OraArrayIntegerSequence(ref location);
            }

            protected override OraArrayIntegerSequence CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraArrayIntegerSequence(text);
            }

            public override Builder CreateBuilder(OraArrayIntegerSequence node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region API

        [ExcludeFromCodeCoverage]
        public OraArrayIntegerSequence Copy(Sequence<OraArrayInteger, Miberia.AnsiSql.AST.SqlComma> integerList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null integerList argument keeps the current list, so Copy() with no arguments
            // yields a node with the same IntegerList, and a null argument cannot clear it.
            OraArrayIntegerSequence copy = OraEmit.Instance.CreateArrayIntegerSequence(integerList ?? IntegerList);
            // trackerTokenSource defaults to null and is passed through to TrackCopy as is.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to the list and emits a new node from the result; this
            // node itself is left unchanged.
            return OraEmit.Instance.CreateArrayIntegerSequence(ctx.Apply(IntegerList));
        }

        #region SERIALIZATION

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraArrayIntegerSequence>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraArrayIntegerSequence node, SerializerContext ctx)
            {
                // Writes only the list; CreateObject must read exactly what is written here.
                node.IntegerList.Serialize(ctx);
            }

            protected override OraArrayIntegerSequence CreateObject(SerializerContext ctx)
            {
                // Reads the list back and uses the unchecked constructor, so MemberValidation does
                // not run on deserialized data.
                return new OraArrayIntegerSequence(Sequence<OraArrayInteger, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 0);
            }
        }
        #endregion
        /// <summary>
        /// Value that Serializer.Key reports for this node type; the three serializers in these
        /// files each return a different constant.
        /// </summary>
        private const long uniqueKey = 639276723780754717;

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraArrayIntegerSequence>
        {
            /// <summary>
            /// Holds a plain list and a lazily created sequence builder. Once the builder exists,
            /// BuildImpl prefers its output over integerList.
            /// </summary>
            private Sequence<OraArrayInteger, Miberia.AnsiSql.AST.SqlComma> integerList;
            private SequenceBuilder<OraArrayInteger, Miberia.AnsiSql.AST.SqlComma> integerListBuilder;
            public Builder(OraArrayIntegerSequence origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.integerList = origin.IntegerList;
                }
            }

            public override int TypeId { get { return OraConstants.ArrayIntegerSequence; } }

            /// <summary>
            /// On first access, the builder is created from the current integerList, so edits made
            /// through it start from that list.
            /// </summary>
            public SequenceBuilder<OraArrayInteger, Miberia.AnsiSql.AST.SqlComma> IntegerListBuilder { get { return integerListBuilder ?? (integerListBuilder = CreateSequenceBuilder(integerList)); } }

            public Sequence<OraArrayInteger, Miberia.AnsiSql.AST.SqlComma> IntegerList
            {
                get { return integerList; }
                set
                {
                    // Setting a list discards any existing sequence builder, so a later BuildImpl
                    // uses this value rather than earlier builder edits; SetModified marks the
                    // builder as changed.
                    integerList = value;
                    SetModified();
                    integerListBuilder = null;
                }
            }

            protected override OraArrayIntegerSequence BuildImpl()
            {
                // With an origin, the node is copied, and inside Copy a null list falls back to
                // the origin's list; without an origin, a new node is emitted.
                if (Origin != null)
                {
                    return Origin.Copy(integerListBuilder?.Build() ?? integerList, CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.ArrayIntegerSequence(integerListBuilder?.Build() ?? integerList);
                }
                catch (ArgumentNullException e)
                {
                    // Any ArgumentNullException from the emit call is turned into the exception
                    // that GetMissingMemberException returns.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
