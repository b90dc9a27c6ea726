#nullable disable
#pragma warning disable 108, 109, 114
namespace Snowflake.SnowConvert.Python.AST
{
    /// Represents the non-terminal PyUnsupportedStat.
    /// 	PyUnsupportedStat: Unsupported=PyKeyword unsupported;
    public  class PyUnsupportedStat : PySmallStat
    {
        #region Children
        /// Returns the child Unsupported.
        public readonly PyKeyword Unsupported;
        #endregion
        #region NodeName
        public const string NodeName = "UnsupportedStat";
        #endregion
        #region GetNameOverride
        /// <summary> 
        /// The name of the PyUnsupportedStat if it exist.
        ///	</summary>
        /// <return>			
        /// the name of the PyUnsupportedStat.
        /// </return>
        public override string GetName()
        {
            // Throws on error nodes, where Unsupported was never assigned.
            return Unsupported.GetName();
        }
        #endregion
        #region Constructors
        /// Initializes a new instance of the <see cref="PyUnsupportedStat"/> class.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        internal PyUnsupportedStat(PyKeyword unsupported): this(MemberValidation(unsupported)? unsupported: null, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        static bool MemberValidation(PyKeyword unsupported)
        {
            // Only a null keyword is rejected; the keyword's content is not checked.
            var _message =() => (unsupported is null)? "Unsupported": null;
            if(_message() is string s)
            {
                throw new System.ArgumentNullException(s, "PyUnsupportedStat must not contain null members.");
            }
            return true;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PyUnsupportedStat(PyKeyword unsupported, int __filler): base(0)
        {
            // This constructor skips validation; deserialization reaches it directly.
            Unsupported = unsupported;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        internal PyUnsupportedStat(PyKeyword unsupported, ref Zenletia.Common.AST.LocationInfo locationInfo): this(ref locationInfo, MemberValidation(unsupported)? unsupported: null)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PyUnsupportedStat(ref Zenletia.Common.AST.LocationInfo locationInfo, PyKeyword unsupported): base(ref locationInfo, false)
        {
            Unsupported = unsupported;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PyUnsupportedStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        // Error constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected internal PyUnsupportedStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected internal PyUnsupportedStat(ref Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }
        // FromAtom constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PyUnsupportedStat(Zenletia.Common.AST.PlainAtom node): base(node)
        {
        }
        #endregion
        #region AstType
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected override int AstType
        {
            get { return PyConstants.UnsupportedStat; }
        }
        #endregion
        #region GetSlot
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            {
                // The only child slot; any other index throws, consistent with a SlotCount of 1.
                return slot.Fill(Unsupported);
            } else
            {
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected override int SlotCount
        {
            get { return 1; }
        }
        #endregion
        #region Factory
        static PyUnsupportedStat.Factory515 factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        public static Zenletia.Common.AST.Factory<PyUnsupportedStat,PyUnsupportedStat.Builder> Factory
        {
            get { return factory??= new Factory515(); }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        class Factory515: Zenletia.Common.AST.Factory<PyUnsupportedStat,PyUnsupportedStat.Builder>
        {
            protected override PyUnsupportedStat CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyUnsupportedStat(ref location);
            }
            protected override PyUnsupportedStat CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyUnsupportedStat(text);
            }
            public override PyUnsupportedStat.Builder CreateBuilder(PyUnsupportedStat node)
            {
                return new PyUnsupportedStat.Builder(node);
            }
        }
        #endregion
        #region Copy
        /// <summary> Creates a deep copy the current language element.</summary>
        /// <param name = "trackerTokenSource"> A token object to keep track of copy </param>
        /// <returns>A deep copy of the current language element.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        public PyUnsupportedStat Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var creator = PyEmit.Instance;
            // The keyword node itself is passed on, not a copy of it.
            var node = creator.CreateUnsupportedStat(Unsupported);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected override Zenletia.Common.AST.Compound? Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            var creator = PyEmit.Instance;
            return creator.CreateUnsupportedStat(
                ctx.Apply(Unsupported));
        }
        #endregion
        #region Serializer
        /// <summary>
        /// The stable type key for serialized data; changing it breaks reading of data written
        /// earlier.
        /// </summary>
        private const long uniqueKey = 638309936253386470L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<PyUnsupportedStat>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(PyUnsupportedStat node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Unsupported);
            }
            protected override PyUnsupportedStat CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The cast throws InvalidCastException when the stored value is not a PyKeyword; a
                // null value passes through unchecked.
                var Unsupported = (PyKeyword)ctx.Read();
                return new PyUnsupportedStat(Unsupported, 0);
            }
        }
        #endregion
        #region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        public class Builder: Zenletia.Common.AST.CompoundBuilder<PyUnsupportedStat>
        {
            /// <summary>
            /// Exposes no child setters, so the keyword can come only from the origin.
            /// </summary>
            public Builder(PyUnsupportedStat? origin=null): base(origin)
            {
            }
            public override int TypeId
            {
                get
                {
                    return PyConstants.UnsupportedStat;
                }
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
            protected override PyUnsupportedStat BuildImpl()
            {
                if(Origin is not null)
                {
                    return Origin.Copy(trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, no keyword is supplied, so this path depends on the
                    // emitter; an ArgumentNullException from it is rethrown below as a
                    // missing-member error.
                    return PyEmit.Instance.UnsupportedStat(Comments);
                }
                catch(System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
    
}
