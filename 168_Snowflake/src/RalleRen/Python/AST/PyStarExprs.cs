#nullable disable
#pragma warning disable 108, 109, 114
namespace Snowflake.SnowConvert.Python.AST
{
    /// Represents the non-terminal PyStarExprs.
    /// 	PyStarExprs: starExprs= PyStarExpr+ Comma comma opt;
    public  class PyStarExprs : PySmallStat
    {
        #region Children
        /// Returns the child StarExprs.
        public readonly Zenletia.Common.AST.Sequence<PyStarExpr, PyComma> StarExprs;
        /// Returns the child Comma.
        public readonly Zenletia.Common.AST.Option<PyComma> Comma;
        #endregion
        #region NodeName
        public const string NodeName = "StarExprs";
        #endregion
        #region GetNameOverride
        /// <summary> 
        /// The name of the PyStarExprs if it exist.
        ///	</summary>
        /// <return>			
        /// the name of the PyStarExprs.
        /// </return>
        public override string GetName()
        {
            // As in PySimpleStat, StarExprs is null-checked here, since an error node is built
            // without children.
            return StarExprs?.FirstOrDefault()?.GetName();
        }
        #endregion
        #region GetNamesOverride
        /// <summary> 
        /// Returns the names of all variable expressions.
        ///	</summary>
        /// <return>			
        /// The names of all variable expressions.
        /// </return>
        public override string[] GetNames()
        {
            // Gives one entry per expression in source order; entries are null wherever an
            // expression has no name, and separators are not included.
            return StarExprs.Select(n => n.GetName()).ToArray();
        }
        #endregion
        #region Constructors
        /// Initializes a new instance of the <see cref="PyStarExprs"/> class.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        internal PyStarExprs(Zenletia.Common.AST.Sequence<PyStarExpr, PyComma> starExprs, Zenletia.Common.AST.Option<PyComma> comma): this(MemberValidation(starExprs)? starExprs: null, comma, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        static bool MemberValidation(Zenletia.Common.AST.Sequence<PyStarExpr, PyComma> starExprs)
        {
            // Reports the node name rather than the parameter name as ParamName, unlike the other
            // small statements.
            var _message =() => (starExprs is null)? NodeName: null;
            if(_message() is string s)
            {
                // This exception type is caught by the builder and rethrown as a missing-member
                // exception.
                throw new System.ArgumentNullException(s, "PyStarExprs must not contain null members.");
            }
            return true;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PyStarExprs(Zenletia.Common.AST.Sequence<PyStarExpr, PyComma> starExprs, Zenletia.Common.AST.Option<PyComma> comma, int __filler): base(0)
        {
            // This constructor has no null check; the serializer and the validating constructor
            // both reach it.
            StarExprs = starExprs;
            Comma = comma;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        internal PyStarExprs(Zenletia.Common.AST.Sequence<PyStarExpr, PyComma> starExprs, Zenletia.Common.AST.Option<PyComma> comma, ref Zenletia.Common.AST.LocationInfo locationInfo): this(ref locationInfo, MemberValidation(starExprs)? starExprs: null, comma)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PyStarExprs(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<PyStarExpr, PyComma> starExprs, Zenletia.Common.AST.Option<PyComma> comma): base(ref locationInfo, false)
        {
            StarExprs = starExprs;
            Comma = comma;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PyStarExprs(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        // Error constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected internal PyStarExprs(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected internal PyStarExprs(ref Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }
        // FromAtom constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected PyStarExprs(Zenletia.Common.AST.PlainAtom node): base(node)
        {
        }
        #endregion
        #region AstType
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected override int AstType
        {
            get { return PyConstants.StarExprs; }
        }
        #endregion
        #region GetSlot
        /// <summary>
        /// Slot 0 holds the expressions with their separating commas and slot 1 the optional
        /// trailing comma; keep this order aligned with SlotCount and the serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            {
                return StarExprs.Fill(ref slot);
            }
            if (index == 1)
            {
                return Comma.Fill(ref slot);
            } else
            {
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected override int SlotCount
        {
            get { return 2; }
        }
        #endregion
        #region Factory
        /// <summary>
        /// Created on first use without locking; a race can produce extra instances, and the last
        /// write wins.
        /// </summary>
        static PyStarExprs.Factory514 factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        public static Zenletia.Common.AST.Factory<PyStarExprs,PyStarExprs.Builder> Factory
        {
            get { return factory??= new Factory514(); }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        class Factory514: Zenletia.Common.AST.Factory<PyStarExprs,PyStarExprs.Builder>
        {
            protected override PyStarExprs CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyStarExprs(ref location);
            }
            protected override PyStarExprs CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyStarExprs(text);
            }
            public override PyStarExprs.Builder CreateBuilder(PyStarExprs node)
            {
                return new PyStarExprs.Builder(node);
            }
        }
        #endregion
        #region Copy
        /// <summary> Creates a deep copy the current language element.</summary>
        /// <param name = "starExprs"> A replacement for StarExprs</param>
        /// <param name = "comma"> A replacement for Comma</param>
        /// <param name = "trackerTokenSource"> A token object to keep track of copy </param>
        /// <returns>A deep copy of the current language element.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        public PyStarExprs Copy(Zenletia.Common.AST.Sequence<PyStarExpr, PyComma>? starExprs = default, bool? comma = default, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var creator = PyEmit.Instance;
            // A null comma keeps the existing option, true adds a fresh default comma, and false
            // removes it; with a trailing comma, "a, b," becomes "a, b" when false is passed.
            var node = creator.CreateStarExprs(starExprs??StarExprs, comma is null? Comma: comma.Value? creator.Comma(default) : Zenletia.Common.AST.Option.Empty);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        protected override Zenletia.Common.AST.Compound? Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            var creator = PyEmit.Instance;
            // Rebuilds through the emitter so the replaced children are checked by the same
            // constructor validation.
            return creator.CreateStarExprs(
                ctx.Apply(StarExprs),
                ctx.Apply(Comma));
        }
        #endregion
        #region Serializer
        /// <summary>
        /// The serialization key for this type; editing it breaks reading of data already written
        /// with it.
        /// </summary>
        private const long uniqueKey = 638309936253385580L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<PyStarExprs>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(PyStarExprs node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The expressions are written before the trailing comma, the same order
                // CreateObject reads them.
                Zenletia.Common.AST.SequenceExt.Serialize(node.StarExprs, ctx);
                node.Comma.Serialize(ctx);
            }
            protected override PyStarExprs CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                var StarExprs = Zenletia.Common.AST.Sequence<PyStarExpr,PyComma>.Read(ctx);
                var Comma = Zenletia.Common.AST.Option<PyComma>.Read(ctx);
                return new PyStarExprs(StarExprs, Comma, 0);
            }
        }
        #endregion
        #region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
        public class Builder: Zenletia.Common.AST.CompoundBuilder<PyStarExprs>
        {
            public Builder(PyStarExprs? origin=null): base(origin)
            {
                if(origin is not null)
                {
                    _StarExprs = origin.StarExprs;
                    // Only a present comma is recorded, as true; when it is absent the value stays
                    // null, which means "keep the origin's value" when copying.
                    if(origin.Comma.HasValue)
                        _Comma = origin.Comma.HasValue;
                }
            }
            public override int TypeId
            {
                get
                {
                    return PyConstants.StarExprs;
                }
            }
            #region children
            /// <value>Provides a sequence builder for children StarExprs.</value>
            public Zenletia.Common.AST.SequenceBuilder<PyStarExpr,PyComma> StarExprsBuilder
            {
                get
                {
                    // Built lazily from the current list; once it exists, its result takes
                    // precedence in BuildImpl.
                    return _StarExprsBuilder??=CreateSequenceBuilder(_StarExprs);
                }
            }
            /// <value>Sets or retrieves the child StarExprs.</value>
            public Zenletia.Common.AST.Sequence<PyStarExpr,PyComma> StarExprs
            {
                get{ return _StarExprs; }
                set
                {
                    _StarExprs = value;
                    SetModified();
                    // Resets the sequence builder so a directly assigned list is not replaced by a
                    // stale builder's output.
                    _StarExprsBuilder = null;
                }
            }
            /// <value>Sets or retrieves the child Comma.</value>
            public bool? Comma
            {
                get{ return _Comma; }
                set
                {
                    _Comma = value;
                    SetModified();
                }
            }
            #endregion
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]//To avoid coverage troubles when the compiler generates unexpected code
            protected override PyStarExprs BuildImpl()
            {
                // With an origin, the result is a tracked copy with only the altered children
                // replaced.
                if(Origin is not null)
                {
                    return Origin.Copy(starExprs: _StarExprsBuilder?.Build()??_StarExprs, comma: _Comma, trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.StarExprs(starExprs: _StarExprsBuilder?.Build()??_StarExprs, comma: _Comma, Comments);
                }
                catch(System.ArgumentNullException e)
                {
                    // A null expression list surfaces here as a missing-member error naming the
                    // unset child.
                    throw GetMissingMemberException(e);
                }
            }
            private Zenletia.Common.AST.Sequence<PyStarExpr,PyComma> _StarExprs;
            private Zenletia.Common.AST.SequenceBuilder<PyStarExpr,PyComma> _StarExprsBuilder;
            private bool?_Comma;
        }
        #endregion
    }
    
}
