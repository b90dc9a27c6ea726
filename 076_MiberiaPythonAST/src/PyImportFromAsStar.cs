/*
 * Represents the star form of an import-from target as an immutable node whose single child is the
 * star operator. Constructors called with an operator check that it is not null, while the
 * deserializer uses an overload that skips the check. Copy, Replace and the nested Builder each
 * produce new nodes through PyEmit, and GetSlot exposes the operator as the only slot.
 */
using Zenletia.Common.AST;
using Miberia.Python.AST;

namespace Miberia.Python.AST
{
    public class PyImportFromAsStar : PyImportFromTargets
    {   
        public const string NodeName = "ImportFromAsStar";
        /// <summary>
        /// Created on the first read of Factory and reused on every later read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Key of the nested Serializer.
        /// </summary>
        private const long uniqueKey = 637781933699553849L;

    #region Factories

        /// <summary>
        /// Makes error nodes either from a source location or from raw text, and wraps an existing
        /// node in a Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyImportFromAsStar, Builder>
        {
            protected override PyImportFromAsStar CreateErrorNode(ref LocationInfo location) => new PyImportFromAsStar(ref location);
            protected override PyImportFromAsStar CreateErrorNode(Sequence<PlainAtom> text) => new PyImportFromAsStar(text);

            public override Builder CreateBuilder(PyImportFromAsStar node) => new Builder(node);
        }

    #endregion

    #region Properties


        public readonly PyOperator Star;

    #endregion
        
    #region Constructors
        /// <summary>
        /// Validation runs in the chained argument list, so a null star throws
        /// ArgumentNullException naming Star before the base constructor runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyImportFromAsStar(PyOperator star)
            : this(MemberValidation(star) ? star : null, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyOperator star)
        {
            var parameter = star == null ? "Star" : null;
            if (parameter != null)
                throw new System.ArgumentNullException(parameter, "PyImportFromAsStar must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int argument only tells this overload apart from the validating one, and its value
        /// is ignored. The deserializer calls this overload, so no null check happens there.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsStar(PyOperator star, int __filler)
            : base(0)
        {
            Star = star;

        }
        
        // 1-level constructors
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyImportFromAsStar(PyOperator star, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(star) ? star : null)
        {
        }

        /// <summary>
        /// Stores the operator with a source location and passes false, marking the node as not an
        /// error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsStar(ref LocationInfo locationInfo, PyOperator star)
            : base(ref locationInfo, false)
        {
            Star = star;

        }
        
        // 0-level constructors
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsStar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyImportFromAsStar(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Passes true and leaves Star unset, giving an error node; the NodeFactory uses this
        /// constructor for location-based error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyImportFromAsStar(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsStar(PlainAtom node) : base(node) { }
    #endregion

    #region Methods

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ImportFromAsStar;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 exists, matching a SlotCount of 1, and any other index throws
            // ArgumentException.
            switch (index)
            {
            case 0:
                return slot.Fill(Star);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
    #endregion
    #region AST.Factory methods
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyImportFromAsStar, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Takes no child arguments, so the copy always reuses this node's operator and only the
        /// tracking token source can vary.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyImportFromAsStar Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateImportFromAsStar(Star);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Applies the context to the star and builds a new node from the result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
             return PyEmit.Instance.CreateImportFromAsStar(
                /* Star: */ ctx.Apply(Star)
            );
        }
    #endregion
    #region Serializer

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<PyImportFromAsStar>
        {
            public override long Key { get { return PyImportFromAsStar.uniqueKey; } }

            /// <summary>
            /// Writes the single child; CreateObject reads exactly one item back and casts it to
            /// PyOperator.
            /// </summary>
            protected override void WriteChildren(PyImportFromAsStar node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Star);
            }

            protected override PyImportFromAsStar CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                var result = new PyImportFromAsStar(
                (PyOperator)ctx.Read(),
                0);
                return result;
            }
        }

    #endregion

    #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyImportFromAsStar>
        {
            /// <summary>
            /// Nothing is taken from the origin here, because BuildImpl reuses the origin's
            /// operator through Origin.Copy.
            /// </summary>
            public Builder(PyImportFromAsStar origin = null) : base(origin)
            {
                if (origin != null)
                {
                }
            }
            public override int TypeId => PyConstants.ImportFromAsStar;

            /// <summary>
            /// With an origin, the result is a tracked copy of it. Without one, PyEmit creates the
            /// node from the builder's Comments alone, and an ArgumentNullException from that call
            /// is turned into the builder's missing-member exception.
            /// </summary>
            protected override PyImportFromAsStar BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                else try
                {
                    return PyEmit.Instance.ImportFromAsStar(
                        Comments
                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }    
    #endregion
    }
}
