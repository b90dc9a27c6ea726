/*
 * Holds an immutable syntax-tree node whose only member is a PyOperator stored as Star. The
 * internal constructors null-check Star through MemberValidation and then hand off to protected
 * constructors that assign it. The nested Serializer writes and reads that single child. Copy,
 * Replace and the nested Builder produce new nodes through PyEmit.Instance; the Builder has no
 * member of its own to set. GetNames returns the literal "*" rather than reading Star, and
 * GetAliasNames returns a one-element array.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyImportFromAsStar: PyImportFromTargets
{
    
        /// <summary>
        /// Cached factory, created on the first read of Factory and reused on every later read.
        /// </summary>
        private static Factory497 factory;
        /// <exclude/>
        /// Determines the provenance of this type of AST node.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyImportFromAsStar, Builder> Factory {
            get { return factory ?? (factory = new Factory497()); }
        }

        /// <exclude/>
        [System.ComponentModel.Composition.ExportAttribute(typeof (Zenletia.Common.Serialization.ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PyImportFromAsStar> {

            /// <summary>
            /// Differs from PyImportFromAsNamesPSeq's key, so the serializer can tell the two node
            /// types apart.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

        
            protected override void WriteChildren(PyImportFromAsStar node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.Star);
            }

            /// <summary>
            /// The trailing 0 selects the filler constructor, which skips MemberValidation and
            /// location info when rebuilding a node from the stream.
            /// </summary>
            protected override PyImportFromAsStar CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new PyImportFromAsStar(
                    (PyOperator)ctx.Read(), 
                    0/*filler*/);
            }
        }

        /// <exclude/>
        private const long uniqueKey = 638309936253368380;

        /// <exclude/>
        public readonly PyOperator Star;
        /// <exclude/>
        public const string NodeName = "ImportFromAsStar";
        /// <summary>
        /// Reads the name from the Star operator, whereas GetNames below returns a fixed "*" and
        /// does not consult Star.
        /// </summary>
        public override string GetName()
        {
            return this.Star.GetName();
        }
            
        public override string[] GetNames()
        {
            return new string[]{"*"};
        }

        /// <summary>
        /// new string[1] gives an array of length one whose single element is null, so its length
        /// matches the one entry GetNames returns.
        /// </summary>
        public override string[] GetAliasNames()
        {
            return new string[1];
        }

        //ConstructorNode
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyImportFromAsStar(PyOperator star) 
            : this(MemberValidation(star )? star: null, 0) {
        }
        /// <summary>
        /// Returns true only so it can sit inside the constructor initializers' ternary; a null
        /// star throws ArgumentNullException naming "Star" instead of returning false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyOperator star) {
            string paramName = (star == null ? "Star": null);
            if (paramName != null) {
                throw new System.ArgumentNullException(paramName, "PyImportFromAsStar must not contain null members.");
            }
            return true;
        }

        //Constructor token filler
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsStar(PyOperator star, int __filler) 
            : base(0)
        {
            // Star is readonly, so the node cannot change after construction; Copy and Replace
            // make new nodes instead.
            this.Star = star;
        }

        //ConstructorNode
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyImportFromAsStar(PyOperator star, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(star )? star: null) {
        }

        //constructor location
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsStar(ref LocationInfo locationInfo, PyOperator star) 
            : base(ref locationInfo, false)
        {
            // The false passed to base is the flag that the error constructors pass as isError, so
            // this is the normal path that carries location info.
            this.Star = star;
        }


        //error constructor location
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsStar(ref LocationInfo locationInfo, bool isError) 
        : base(ref locationInfo,isError) {
        }

        //error constructor token sequence
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyImportFromAsStar(Sequence<PlainAtom> text) : 
            base(text){
        }

        //error constructor
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyImportFromAsStar(ref LocationInfo locationInfo) 
            :base(ref locationInfo, true) {
        }

        //private constructor
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyImportFromAsStar(PlainAtom node) : base(node) {
        }

        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ImportFromAsStar;

        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Only index 0 is valid, which agrees with SlotCount 1; any other index throws
            // ArgumentException.
            return index switch {
                0 => slot.Fill(Star),
                _ => throw new System.ArgumentException("Index out of bounds"),
            };
        }
        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        //Derived Reconstructor
        /// <summary>Creates a copy of this node.</summary>
        /// <returns>A new instance of the current node with modified properties. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyImportFromAsStar Copy(ICopyTrackerTokenSource trackerTokenSource=null) {
            // No member can be overridden here, so every copy reuses this node's Star; only the
            // tracker source varies.
            var copy = PyEmit.Instance.CreateImportFromAsStar(
                Star);
            TrackCopy(copy,trackerTokenSource);
            return copy;
        }

        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Unlike Copy, this runs Star through ctx.Apply, so a replacer can swap the operator.
            return PyEmit.Instance.CreateImportFromAsStar(
                ctx.Apply(Star));
        }

        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory497 : Zenletia.Common.AST.Factory<PyImportFromAsStar, Builder> {
            /// <exclude/>
            protected override PyImportFromAsStar CreateErrorNode(ref LocationInfo location) {
                // Both CreateErrorNode overloads use the error constructors, so the returned node
                // is marked as an error and has no Star.
                return new PyImportFromAsStar(ref location);
            }
            /// <exclude/>
            protected override PyImportFromAsStar CreateErrorNode(Sequence<PlainAtom> text) {
                return new PyImportFromAsStar(text);
            }
            /// <exclude/>
            public override Builder CreateBuilder(PyImportFromAsStar node) {
                return new Builder(node);
            }
        }

        /// <exclude/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyImportFromAsStar> {

		/// <exclude/>
            public Builder(PyImportFromAsStar origin = null) : base (origin){
                }

            /// <exclude/>
            public override int TypeId {
                get { return PyConstants.ImportFromAsStar; }
            }

		/// <exclude/>
		protected override PyImportFromAsStar BuildImpl() {
			// With an origin, building is just a tracked Copy. Without one, only the Comments are
			// passed, because the builder holds no Star value to supply.
			if (this.Origin != null) {
				return this.Origin.Copy(trackerTokenSource:this.CopyTrackerToken);
			}
			try {
				return PyEmit.Instance.ImportFromAsStar(comments:this.Comments);
			}
			catch (System.ArgumentNullException ex) {
				// An ArgumentNullException raised while emitting is rethrown as whatever
				// GetMissingMemberException returns for it.
				throw this.GetMissingMemberException(ex);
			}
		}}
    }
}
