/*
 * Represents a table hint consisting of a single keyword child, with slot access, copying,
 * replacement, serialization and a builder for the shared AST framework. The validating
 * constructors reject a null keyword, while the serializer and error paths store or omit it
 * without checking. The builder holds the keyword as a plain field rather than a sub-builder. It
 * accepts null only when started from an existing node; in that case building falls back to that
 * node's keyword. Every new node is produced through TSqlEmit.Instance.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.Diagnostics.Contracts;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    [SuppressMessage("Microsoft.Maintainability",
                     "CA1506:AvoidExcessiveClassCoupling",
                     Justification = "Class is necessary for product architecture.")]
    public class TSqlStandAloneTableHint : TSqlTableHint
    {
        #region Constants
        /// <summary>
        /// Hides the base class's NodeName with the name of this concrete kind.
        /// </summary>
        public const string NodeName = "StandAloneTableHint";
        #endregion
        #region Members
        /// <summary>
        /// The only child. The validating constructors require it, and the error constructors leave
        /// it null.
        /// </summary>
        public readonly TSqlStandaloneHintKeyword Hint;
        #endregion
        #region Private fields and constructors
        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// MemberValidation throws on a null hint, so the ternary's null branch is never taken. The
        /// trailing 0 selects the storing overload with the same first parameter.
        /// </summary>
        [SuppressMessage("Microsoft.StyleCop.CsharpOrdering",
                         "SA1202:ElementsMustBeOrderedByAccess",
                         Justification = "Contract class must be after members.")]
        [ExcludeFromCodeCoverage]
        internal TSqlStandAloneTableHint(TSqlStandaloneHintKeyword hint)
          : this(
            MemberValidation(hint)? hint : null
            , 0)
        {
        }

        /// <summary>
        /// Returns true or throws an ArgumentNullException named "Hint", so it can be used inside a
        /// constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlStandaloneHintKeyword hint)
        {
            string error = hint == null ? "Hint" : null;
            if(error != null) throw new System.ArgumentNullException(error, "TSqlStandAloneTableHint must not contain null members."
                      );
            return true;
        }
        #endregion
        /// <summary>
        /// Stores the keyword without checks; the filler int only separates this overload from the
        /// validating one. The serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlStandAloneTableHint(TSqlStandaloneHintKeyword hint, int __filler)
                : base(0)
        {
            Hint = hint;
        }

        /// <summary>
        /// Applies the same null check as the constructor above, but keeps location data by
        /// forwarding to the location-aware storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlStandAloneTableHint(TSqlStandaloneHintKeyword hint, ref LocationInfo locationInfo)
          : this(
              ref locationInfo, MemberValidation(hint)? hint : null
)
        {
        }

        /// <summary>
        /// Passes isError as false, marking a valid node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlStandAloneTableHint(ref LocationInfo locationInfo, TSqlStandaloneHintKeyword hint)
                : base(ref locationInfo, false)
        {
            Hint = hint;
        }

        /// <summary>
        /// Leaves the keyword unset; the caller sets the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlStandAloneTableHint(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms, used by NodeFactory; the keyword stays unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlStandAloneTableHint(Sequence<PlainAtom> text)
                : base(text)
        {
        }

        /// <summary>
        /// Always flags an error and leaves the keyword unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlStandAloneTableHint(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlStandAloneTableHint(PlainAtom node)
                : base(node)
        {
        }

        #region Properties
        /// <summary>
        /// Matches Builder.TypeId so built nodes and their builder report the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.StandAloneTableHint;
            }
        }
        #endregion
        #region Node implementation
        /// <summary>
        /// Only index 0 exists, and it returns the keyword; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Hint);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// One slot, matching the single case in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        #endregion
        #region Factory
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlStandAloneTableHint, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion
        #region Copy and replace
        /// <summary>
        /// A null hint keeps the current one, so a copy of a node with a keyword always has one.
        /// The new node is recorded through TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlStandAloneTableHint Copy(TSqlStandaloneHintKeyword hint = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlStandAloneTableHint copy = TSqlEmit.Instance.CreateStandAloneTableHint(hint ?? Hint);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs the keyword through the context and builds a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateStandAloneTableHint(ctx.Apply<TSqlStandaloneHintKeyword>(Hint));
        }
        #endregion
        #region NodeFactory
        /// <summary>
        /// Error nodes come from the error constructors; builders are started from the given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlStandAloneTableHint, Builder>
        {
            protected override TSqlStandAloneTableHint CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlStandAloneTableHint(ref location);
            }

            protected override TSqlStandAloneTableHint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlStandAloneTableHint(text);
            }

            public override Builder CreateBuilder(TSqlStandAloneTableHint node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Serialization
        /// <summary>
        /// Serializer for <c>Miberia.Transact.Sql.Ast.TSqlStandAloneTableHint</c> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlStandAloneTableHint>
        {
            /// <summary>
            /// Gets the unique key for the serializer subsystem.
            /// </summary>
            /// <remarks>
            /// Provides the unique key for this serializer.
            /// </remarks>
            public override long Key
            {
                get { return TSqlStandAloneTableHint.uniqueKey; }
            }

            /// <summary>
            /// Serializes the children of a <c>Miberia.Transact.Sql.Ast.TSqlStandAloneTableHint</c> instance using a
            /// specified stream.
            /// </summary>
            /// <param name="node"><c>Miberia.Transact.Sql.Ast.TSqlStandAloneTableHint</c> instance to be serialized.</param>
            /// <param name="ctx">Serializer context to use when serializing this class.</param>
            protected override void WriteChildren(TSqlStandAloneTableHint node, SerializerContext ctx)
            {
                // Writes a single child; CreateObject reads exactly one value back.
                ctx.Write(node.Hint);
            }

            /// <summary>
            /// Reads an instance of <c>TSqlStandAloneTableHint</c> using a specified stream.
            /// </summary>
            /// <param name="ctx">Serializer context to use when deserializing the object.</param>
            /// <returns>An instance of <c>TSqlStandAloneTableHint</c>.</returns>
            protected override TSqlStandAloneTableHint CreateObject(SerializerContext ctx)
            {
                // Casts the value read back to the keyword type and uses the filler constructor,
                // so no null check runs here.
                return new TSqlStandAloneTableHint(
                  (TSqlStandaloneHintKeyword)ctx.Read()
                , 0);
            }
        }
        /// <summary>
        /// Backs Serializer.Key; it differs from the values in the other node classes here.
        /// </summary>
        private const long uniqueKey = 639276723842329801;
        #endregion
        #region Builder
        /// <summary>
        /// Creates new or modified instances of the <c>Miberia.Transact.Sql.Ast.TSqlStandAloneTableHint</c> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlStandAloneTableHint>
        {
            #region Constructors
            /// <summary>
            /// Copies the origin's keyword, so a builder left unchanged rebuilds the same hint.
            /// </summary>
            public Builder(TSqlStandAloneTableHint origin = null)
                    : base(origin)
            {
                if(origin != null)
                {
                    hint = origin.Hint;
                }
            }
            #endregion
            #region Overrides
            public override int TypeId
            {
                get { return TSqlConstants.StandAloneTableHint; }
            }
            #endregion

            #region Members
            /// <summary>
            /// A plain field rather than a builder member, so the keyword has no sub-builder or
            /// member proxy.
            /// </summary>
            TSqlStandaloneHintKeyword hint;
            #endregion
            #region Properties
            public TSqlStandaloneHintKeyword Hint
            {
                get { return hint; }
                set
                {
                    // Null is refused only when there is no origin. With an origin, null is stored
                    // and Copy later falls back to the origin's keyword. For example, a builder
                    // started from a node with keyword K, with Hint then set to null, builds a
                    // copy that still has K.
                    if(Origin == null && value == null) throw new System.ArgumentNullException("value", "Hint value can't be null.");
                    hint = value;
                    this.SetModified();
                }
            }
            #endregion

            #region Build method
            /// <summary>
            /// With an origin, this returns Origin.Copy with the held keyword. Without one, it
            /// calls TSqlEmit.Instance.StandAloneTableHint and rethrows any ArgumentNullException
            /// as the framework's missing-member exception.
            /// </summary>
            protected override TSqlStandAloneTableHint BuildImpl()
            {
                if(this.Origin != null)
                {
                    return this.Origin.Copy(
                      hint: hint
                , trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.StandAloneTableHint(
                        hint
                        );
                }
                catch (System.ArgumentNullException ane) { throw GetMissingMemberException(ane); }
            }
            #endregion
        }
        #endregion
    }
}
